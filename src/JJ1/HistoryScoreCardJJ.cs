/*
 * Holds an animator reference and can deactivate its own game object.
 */
using UnityEngine;

namespace JJ1
{
    public class HistoryScoreCardJJ : MonoBehaviour
    {
        public Animator scoreCard1;

        public void DisableObject()
        {
            this.gameObject.SetActive(false);
        }
    }
}
