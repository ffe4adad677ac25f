/*
 * Shows or hides the password dialog by setting its object's active state.
 */
using UnityEngine;

namespace Aptitude {
	public enum PassPanelState { NORMAL }

	public class PasswordDialog : MonoBehaviour {

		public void EnablePanel(bool enable, PassPanelState state) {
			gameObject.SetActive(enable);
		}
	}
}
