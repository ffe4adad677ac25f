/*
 * Holds shared references to the wheel scene's panels, sprites and game settings, published
 * through Instance in Awake. Its helpers show the header, switch the lobby tab sprite and show an
 * alert.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	public enum GameType { NO_GAME }

	public static UIManager Instance;

	public Login login;
	public Header header;
	public GameObject lobby, lobbyTab, tripleChanceTab, bulletinBoard, alertDialog, signupPanel;
	public InfoPanelContainer infoPanelContainer;
	public Aptitude.PasswordDialog passwordDialog;
	public Sprite lobbyTabOn, lobbyTabOff;

	public GameUtil.GameDeviceType deviceType;
	public bool printerGame;
	public int gameTimerIndex, tutorialPlayed;
	public GameType gameType;

	void Awake() {
		Instance = this;
	}

	public void EnableHeader(bool enable) {
		header.gameObject.SetActive(enable);
	}

	public void SwapLobbyTabSprite(bool on) {
		// Needs an Image on the lobbyTab object; true picks lobbyTabOn, false lobbyTabOff.
		lobbyTab.GetComponent<Image>().sprite = on ? lobbyTabOn : lobbyTabOff;
	}

	public void ShowAlertDialog(string message) {
		alertDialog.GetComponent<AlertDialog>().SetText(message);
		alertDialog.SetActive(true);
	}
}
