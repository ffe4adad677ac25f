/*
 * Starts the login animation and sends the typed username and password to log in.
 */
using UnityEngine;

namespace Aptitude {
	public class LoginController : MonoBehaviour {

		public void OnLoginButtonClick() {
			Login login = UIManager.Instance.login;
			login.PlayLoaderAnim();
			SFSConnect.Instance.Login(login.usernameField.text, login.passwordField.text);
		}
	}
}
