/*
 * Runs the lobby screen: it shows only the game buttons assigned to the player, switches between
 * tabs, and sends a chosen game to a room join. Start filters the buttons, wires the five tab
 * buttons to EnableTabAt and opens the first tab. EnableTabAt subscribes OnClickGame on the
 * visible tab's buttons and unsubscribes it on the others, so only the shown tab's buttons can
 * start a game. OnLobbyJoined resets the shared UIManager panels for the lobby. Server extension
 * responses reach OnExtensionResponse only while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

using AppConstant;

public class LobbyCS : MonoBehaviour {

	public GameObject bannerDialog;

	public GameObject[] tabs;
	public Text[] tabTitle;
	public Sprite enableBtn;
	public Sprite disableBtn;
	public Sprite[] enableNameBtn;
	public Sprite[] disableNameBtn;

    public GameObject[] gameButtons;

	[Space(10)]
    public TutorialManager tutorialManager;
    public bool showTutorial;

    public bool showBanner { get; set; }

    private bool newLogin = true;

    public Button[] tabButtons;
    public bool normalGame;

    private void Awake() {
        newLogin = true;
    }

    // Use this for initialization
    void Start() {

		// Button GameObject names must match the strings in assignedGames exactly; any button
		// whose name is not listed stays hidden.
		if (gameButtons.Length > 0) {
			// disable all
			foreach (GameObject button in gameButtons) {
				button.SetActive(false);
			}
			// enable on
			foreach(string gameName in Aptitude.GameController.Instance.assignedGames) {
				for(int i = 0; i < gameButtons.Length; i++) {
		            if(gameButtons[i].name == gameName) {
		                gameButtons[i].SetActive(true);
		            }
		        }
			}
		}

		// Indexes 0 to 4 are used directly, so tabButtons needs at least five entries.
		tabButtons[0].onClick.AddListener(() => { EnableTabAt(0, true); });
		tabButtons[1].onClick.AddListener(() => { EnableTabAt(1, true); });
		tabButtons[2].onClick.AddListener(() => { EnableTabAt(2, true); });
		tabButtons[3].onClick.AddListener(() => { EnableTabAt(3, true); });
		tabButtons[4].onClick.AddListener(() => { EnableTabAt(4, true); });

		EnableTabAt(0, true);
    }

	/// <summary>
	/// tabs, tabButtons, disableNameBtn and enableNameBtn are walked in parallel by position, so
	/// the three arrays need at least as many entries as tabs. Each tab needs a GameTab component,
	/// and each tab button's first child must hold the name Image. The enable argument is not read.
	/// </summary>
	void EnableTabAt(int index, bool enable) {
		int i = 0;
		foreach (GameObject tab in tabs) {
			// Every button is reset to its disabled sprites first, so only the chosen index ends
			// up highlighted.
			tabButtons[i].transform.GetChild(0).GetComponent<Image>().sprite = disableNameBtn[i];
			tabButtons[i].image.sprite = disableBtn;
            if(i == index) {
				tabButtons[i].image.sprite = enableBtn;
				tabButtons[index].transform.GetChild(0).GetComponent<Image>().sprite = enableNameBtn[index];
                tab.SetActive(true);

				int activeGameButtons = 0;
				foreach(ImageHover button in tab.GetComponent<GameTab>().gameButtons) {
					if(button.gameObject.activeSelf) activeGameButtons++;
				}
				// All buttons shrink to zero scale so that the active ones can tween back up from
				// nothing each time the tab opens.
				for (int j = 0; j < tab.GetComponent<GameTab>().gameButtons.Length; j++) {
					tab.GetComponent<GameTab>().gameButtons[j].transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
				}
				for (int j = 0; j < tab.GetComponent<GameTab>().gameButtons.Length; j++) {
					// Removing the handler before adding it keeps one subscription per button,
					// even when the same tab is opened repeatedly.
					tab.GetComponent<GameTab>().gameButtons[j].onClick -= OnClickGame;
					tab.GetComponent<GameTab>().gameButtons[j].onClick += OnClickGame;
					if (tab.GetComponent<GameTab>().gameButtons[j].gameObject.activeSelf) {
						// The delay uses the button's position j across all buttons, including
						// hidden ones: with 4 active buttons, j = 2 waits 2 / 8 = 0.25 s. The
						// division only runs for an active button, so activeGameButtons is at
						// least 1 here.
						LeanTween.scale(tab.GetComponent<GameTab>().gameButtons[j].GetComponent<RectTransform>(), new Vector3(1, 1, 1), 0.3f).setDelay(j / (activeGameButtons * 2.0f)).setEaseInOutBack();
					}
	            }
            }
			else {
				for (int j = 0; j < tab.GetComponent<GameTab>().gameButtons.Length; j++) {
					tab.GetComponent<GameTab>().gameButtons[j].onClick -= OnClickGame;
				}
				tab.SetActive(false);
            }
			i++;
        }
    }

    private void OnClickGame(string gameName, int index) {
		// Clicks with any index other than 18 are ignored.
		if (index != 18){
			return;
		}

        // normalGame forces NORMAL; otherwise printerGame picks PRINT or NORMAL.
        UIManager.Instance.deviceType = normalGame ? GameUtil.GameDeviceType.NORMAL : (UIManager.Instance.printerGame ? GameUtil.GameDeviceType.PRINT : GameUtil.GameDeviceType.NORMAL);
		// The timer index is fixed at 2 for a normal game and taken from UIManager otherwise.
		Aptitude.SFSConnect.Instance.JoinRoom(gameName, UIManager.Instance.deviceType == GameUtil.GameDeviceType.PRINT, normalGame ? 2 : UIManager.Instance.gameTimerIndex);
    }

	public void OnLobbyJoined()
	{
        UIManager mgr = UIManager.Instance;

        // hide info panel
        mgr.infoPanelContainer.EnablePanel(false, string.Empty);

        mgr.login.gameObject.SetActive(false);
        mgr.EnableHeader(true);
        mgr.lobby.SetActive(true);
        mgr.lobbyTab.SetActive(true);
        mgr.tripleChanceTab.SetActive(false);
        mgr.SwapLobbyTabSprite(true);
        mgr.login.EnableBtnHolderBg(false);
        mgr.lobbyTab.GetComponent<Button>().interactable = true;

        mgr.header.ToggleLobbyFontOpacity(false);

		UIManager.Instance.header.SwitchToLobby();
        UIManager.Instance.gameType = UIManager.GameType.NO_GAME;
        UIManager.Instance.bulletinBoard.GetComponent<BulletinBoard>().Enable(true);

        // newLogin is cleared after the first showing, so later lobby joins skip the tutorial
        // until Awake runs again.
        if(showTutorial && UIManager.Instance.tutorialPlayed < 10 && newLogin) {
            tutorialManager.EnablePanel(true);
            tutorialManager.PrepareVideo();
            newLogin = false;
        }
	}

    void OnEnable() {
        // Subscribing here and unsubscribing in OnDisable keeps one handler, active only while the
        // lobby is enabled.
        Aptitude.SFSConnect.Instance.onExtensionResponse += OnExtensionResponse;
    }

    void OnDisable() {
        Aptitude.SFSConnect.Instance.onExtensionResponse -= OnExtensionResponse;
    }

    public void gamePlayBtnPressed(string roomName) {
    }

    void OnExtensionResponse(string cmd, ISFSObject dt) {
        try
        {
            switch (cmd)
            {
                case "password_change_invalid":
                    UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_INVALID);
                    break;
                case "password_change_success":
                    UIManager.Instance.passwordDialog.EnablePanel(false, Aptitude.PassPanelState.NORMAL);
                    UIManager.Instance.ShowAlertDialog(Constants.PASSWORD_CHANGED_MSG);
                    break;
                case "join_room":
                    UIManager.Instance.alertDialog.GetComponent<AlertDialog>().SetText("You are not authorized to join this room...");
                    UIManager.Instance.alertDialog.SetActive(true);
                    // A join_room response is treated as a refused join; the error_code value is
                    // only logged.
                    Debug.Log("room join failed " + dt.GetLong("error_code"));
                    break;
                default:
                    break;
            }
        }
        catch(System.Exception e) {
            // Any exception while handling a response is logged and not passed back to the event
            // that raised it.
            Debug.Log(e);
        }
    }
}
