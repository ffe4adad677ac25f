/*
 * Unity component whose only method deactivates the GameObject it is attached to.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CYDENO
{
    public class HighLightBG_SC : MonoBehaviour
    {
        public void DisableObject()
        {
            this.gameObject.SetActive(false);
        }
    }
}
