/*
 * Upgrade opens the download page for a newer version.
 */
using UnityEngine;

public class UpdateDialog : MonoBehaviour {

	public void Upgrade() {
		Application.OpenURL("https://games.example/download");
	}
}
