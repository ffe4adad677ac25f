/*
 * Shows or hides the bulletin board by setting its object's active state.
 */
using UnityEngine;

public class BulletinBoard : MonoBehaviour {

	public void Enable(bool enable) {
		gameObject.SetActive(enable);
	}
}
