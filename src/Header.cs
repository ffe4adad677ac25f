/*
 * Fades the lobby label to half or full opacity, and sets its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Header : MonoBehaviour {

	public Text lobbyLabel;

	public void ToggleLobbyFontOpacity(bool fade) {
		lobbyLabel.color = new Color(1, 1, 1, fade ? 0.5f : 1);
	}

	public void SwitchToLobby() {
		lobbyLabel.text = "LOBBY";
	}
}
