/*
 * Tests the loader and wheel scenes end to end. Each test starts from an empty scene, captures
 * console output as the screen, and drives the game with Scenes.Enter commands or direct calls.
 * Environment variables choose where asset requests read from and which games the test server
 * assigns at login.
 */
using System;
using System.IO;
using System.Linq;
using AppConstant;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GameTests {
	/// <summary>
	/// Collects every Console line, so each Debug.Log and Text change can be searched afterward.
	/// </summary>
	readonly StringWriter screen = new();
	string Screen => screen.ToString();

	public GameTests() {
		Engine.Reset();
		Console.SetOut(screen);
	}

	// The loader scene with the web server of stubs/server, whose version is 1.0.
	static Loader Start(string version, string server = "stubs/server") {
		// WWW_BASE sends every asset request to files under server, four folders above the test
		// binaries; with 'none', the tests expect a connection error.
		Environment.SetEnvironmentVariable("WWW_BASE", "file://" + Path.GetFullPath(AppContext.BaseDirectory + "../../../../" + server));
		Application.version = version;
		return Scenes.BuildLoader();
	}

	/// <summary>
	/// SFS_GAMES sets the comma-separated games the next login assigns; one second lets every
	/// active component wake and start.
	/// </summary>
	static UIManager Wheel(string games = "") {
		Environment.SetEnvironmentVariable("SFS_GAMES", games);
		Scenes.BuildWheel();
		Engine.Run(1);
		return UIManager.Instance;
	}

	static UIManager LoggedIn(string games) {
		Wheel(games);
		Scenes.Enter("type alice");
		Scenes.Enter("Return");
		return UIManager.Instance;
	}

	static string Selected => EventSystem.current.currentSelectedGameObject.name;
	static LobbyCS Lobby => UIManager.Instance.lobby.GetComponent<LobbyCS>();
	static string Alert => UIManager.Instance.alertDialog.GetComponent<AlertDialog>().message.text;

	[Fact]
	public void AnimationEventsHideTheirObjectAndItsChildren() {
		var card = new GameObject("Card").AddComponent<JJ1.HistoryScoreCardJJ>();
		var highlight = new GameObject("Highlight").AddComponent<CYDENO.HighLightBG_SC>();
		GameObject child = new("Child");
		child.transform.SetParent(card.transform);
		card.DisableObject();
		highlight.DisableObject();
		// activeInHierarchy follows the parents, so hiding the card hides its child too.
		Assert.False(child.activeInHierarchy || highlight.gameObject.activeSelf);
	}

	[Fact]
	public void SameVersionLoadsTheWheelSceneOtherShowsTheUpdateDialogAndNoneAnError() {
		Loader loader = Start("1.0");
		Engine.Run(3);
		Assert.False(loader.initialLoaderBg.activeSelf);
		Assert.Equal(1, loader.slider.value);
		Assert.NotNull(GameObject.Find("Login"));
		Engine.Reset();
		loader = Start("2.0");
		Engine.Run(3);
		Assert.True(loader.updatePanel.gameObject.activeSelf);
		Assert.Contains("open https://games.example/download", Screen);
		Assert.Null(GameObject.Find("Login"));
		Engine.Reset();
		loader = Start("1.0", "none");
		Engine.Run(3);
		Assert.Equal("Error Connecting to server", loader.progressText.text);
	}

	[Fact]
	public void LoadAllGameAssetsDownloadsTheBundlesInOrderThenLoads() {
		Loader loader = Start("0.9");
		loader.StartCoroutine(loader.LoadAllGameAssets());
		Engine.Run(1);
		Application.version = "1.0";
		Engine.Run(3);
		// Keeps the bundle name from each downloaded line and the word before a trailing '%' on
		// progress lines, so '10 stw1' reads as 10 percent, then stw1 downloaded.
		var steps = Screen.Split('\n').Where(l => l.StartsWith("downloaded") || l.StartsWith("ProgressText")).Select(l => l.Split(' ')[l.EndsWith('%') ? ^2 : ^1]);
		Assert.Equal("10 stw1 20 tc1 35 dc1 55 jj1 75 jj2 80 rt1 90 ab1", string.Join(" ", steps));
		Assert.Equal("Username", Selected);
	}

	[Fact]
	public void TabWalksDownAndWrapsAndSignUpShowsItsPanel() {
		Wheel();
		Assert.Equal("Username", Selected);
		foreach (string name in new[] { "Password", "LoginButton", "Username" }) {
			Scenes.Enter("Tab");
			Assert.Equal(name, Selected);
		}
		// LoginButton has no selectOnDown, so the wrap back to Username comes with this printed
		// message.
		Assert.Contains("next nagivation element not found", Screen);
		Scenes.Enter("click SignUp");
		Assert.True(UIManager.Instance.signupPanel.activeSelf);
	}

	[Fact]
	public void EnterLogsInAndLaysOutTheLobbyWithTheTutorialOnce() {
		UIManager ui = LoggedIn("Game90,GameR");
		Assert.Contains("server: login alice", Screen);
		Assert.Equal(["Game90", "GameR"], Lobby.gameButtons.Where(b => b.activeSelf).Select(b => b.name));
		Assert.False(ui.infoPanelContainer.gameObject.activeSelf || ui.login.gameObject.activeSelf || ui.tripleChanceTab.activeSelf);
		Assert.True(ui.header.gameObject.activeSelf && ui.lobbyTab.activeSelf && ui.bulletinBoard.activeSelf && Lobby.tutorialManager.gameObject.activeSelf);
		Assert.Same(ui.lobbyTabOn, ui.lobbyTab.GetComponent<Image>().sprite);
		// A second OnLobbyJoined leaves the count at 1, so the video played once.
		Lobby.OnLobbyJoined();
		Assert.Equal(1, ui.tutorialPlayed);
		Engine.Reset();
		// With tutorialPlayed already at 10, a login leaves the tutorial hidden.
		Wheel().tutorialPlayed = 10;
		Scenes.Enter("Return");
		Assert.False(Lobby.tutorialManager.gameObject.activeSelf);
	}

	[Fact]
	public void TabButtonShowsItsTabAlone() {
		LoggedIn("GameS2W,Game90,GameR");
		Engine.Run(1);
		GameTab first = Lobby.tabs[0].GetComponent<GameTab>();
		// After one more second, tab 0's assigned buttons are at scale 1, while the unassigned
		// GameDC is at 0.
		Assert.Equal([1f, 1f, 0f], first.gameButtons.Select(b => b.transform.localScale.x));
		Scenes.Enter("click TabButton2");
		Assert.Equal([false, false, true, false, false], Lobby.tabs.Select(t => t.activeSelf));
		Assert.Same(Lobby.enableNameBtn[2], Lobby.tabButtons[2].transform.GetChild(0).GetComponent<Image>().sprite);
		// Game90, index 18, sits on the now hidden tab 0, and the test expects its click to send
		// nothing.
		first.gameButtons[1].OnPointerClick(null);
		Assert.DoesNotContain("join_room", Screen);
	}

	[Fact]
	public void OnlyTheIndex18GameJoinsItsRoom() {
		UIManager ui = LoggedIn("GameS2W,Game90");
		ui.printerGame = true;
		ui.gameTimerIndex = 5;
		Scenes.Enter("click TabButton0");
		Scenes.Enter("click GameS2W");
		Assert.DoesNotContain("join_room", Screen);
		Scenes.Enter("click Game90");
		// The request line must appear exactly once; the test server answers join_room with error
		// code 1, which the test expects to show as this alert.
		Assert.Single(Screen.Split('\n'), "server: join_room game=Game90, print=True, timerIndex=5");
		Assert.Equal("You are not authorized to join this room...", Alert);
		// With normalGame set, the same click sends print False and timer index 2 rather than the
		// chosen 5.
		Lobby.normalGame = true;
		Scenes.Enter("click Game90");
		Assert.Contains("server: join_room game=Game90, print=False, timerIndex=2", Screen);
	}

	[Fact]
	public void PasswordRepliesBecomeAlertsWhileTheLobbyIsShown() {
		UIManager ui = LoggedIn("Game90");
		Scenes.Enter("server password_change_invalid");
		Assert.Equal(Constants.PASSWORD_CHANGED_INVALID, Alert);
		ui.passwordDialog.gameObject.SetActive(true);
		Scenes.Enter("server password_change_success");
		Assert.False(ui.passwordDialog.gameObject.activeSelf);
		Assert.Equal(Constants.PASSWORD_CHANGED_MSG, Alert);
		Scenes.Enter("server unknown");
		// Once the lobby is hidden, a password reply leaves the last alert in place.
		ui.lobby.SetActive(false);
		Scenes.Enter("server password_change_invalid");
		Assert.Equal(Constants.PASSWORD_CHANGED_MSG, Alert);
	}
}
