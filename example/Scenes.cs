// The start, doing Unity's part: builds the scenes as their files would, runs frames and reads the player's input.
using System;
using System.Linq;
using Aptitude;
using Sfs2X;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Scenes {
	/// <summary>
	/// One array of game object names per lobby tab; the empty last entry still yields a fifth tab,
	/// tab button and pair of label sprites, just without game buttons.
	/// </summary>
	static string[][] tabGames = [["GameS2W", "Game90", "GameDC"], ["GameJJ_PS", "GameJJ_16C"], ["GameR"], ["GameAB"], []];

	/// <summary>
	/// Creates a named object, parents it under parent's object if one is given, sets its active
	/// state and returns a new T on it; an object made inactive gets no Awake until it is shown.
	/// </summary>
	static T Add<T>(string name, Component parent = null, bool active = true) where T : Component, new() {
		GameObject o = new(name);
		if (parent) o.transform.SetParent(parent.transform);
		o.SetActive(active);
		return o.AddComponent<T>();
	}

	/// <summary>
	/// Adds another component to c's own object, so both share its name and active state.
	/// </summary>
	static T With<T>(this Component c) where T : Component, new() => c.gameObject.AddComponent<T>();

	static Sprite Blank(string name) => new() { name = name };

	public static Loader BuildLoader() {
		// Whatever scene name the loader asks for, loading builds the wheel scene.
		SceneManager.build = name => BuildWheel();
		Loader loader = Add<Loader>("Canvas");
		loader.With<AssetLoader>();
		loader.slider = Add<Slider>("Slider", loader);
		loader.initialLoaderBg = Add<Image>("LoaderBg", loader).gameObject;
		loader.progressText = Add<Text>("ProgressText", loader);
		loader.updatePanel = Add<UpdateDialog>("UpdateDialog", loader);
		return loader;
	}

	public static UIManager BuildWheel() {
		Add<EventSystem>("EventSystem");
		LoginController controller = Add<LoginController>("Main Camera");
		SFSConnect sfs = controller.With<SFSConnect>();
		sfs.host = "127.0.0.1";
		sfs.port = 9933;
		sfs.zone = "Games";

		UIManager ui = Add<UIManager>("UIManager");
		Login login = ui.login = Add<Login>("Login");
		login.usernameField = Add<InputField>("Username", login);
		// Chains selectOnDown from Username to Password to LoginButton, the order in which Tab
		// walks in the tests.
		login.usernameField.selectOnDown = login.passwordField = Add<InputField>("Password", login);
		login.passwordField.selectOnDown = login.loginButton = Add<Button>("LoginButton", login);
		login.loader = Add<Animator>("LoginLoader", login, false).gameObject;
		Add<Button>("SignUp", login).onClick.AddListener(login.OnSignUp);
		login.clsBtnHolderBg = Add<Image>("CloseButtonHolder", login);
		ui.signupPanel = Add<Image>("SignupPanel", null, false).gameObject;

		ui.header = Add<Header>("Header", null, false);
		ui.header.lobbyLabel = ui.header.With<Text>();
		ui.lobbyTab = Add<Button>("LobbyTab", ui.header, false).With<Image>().gameObject;
		ui.lobbyTabOn = Blank("lobby tab on");
		ui.lobbyTabOff = Blank("lobby tab off");
		ui.tripleChanceTab = Add<Button>("TripleChanceTab", ui.header).gameObject;
		ui.bulletinBoard = Add<BulletinBoard>("BulletinBoard", null, false).gameObject;
		AlertDialog alert = Add<AlertDialog>("AlertDialog", null, false);
		alert.message = alert.With<Text>();
		ui.alertDialog = alert.gameObject;
		ui.infoPanelContainer = Add<InfoPanelContainer>("InfoPanel");
		ui.infoPanelContainer.info = ui.infoPanelContainer.With<Text>();
		ui.passwordDialog = Add<PasswordDialog>("PasswordDialog", null, false);

		LobbyCS lobby = Add<LobbyCS>("Lobby", null, false);
		ui.lobby = lobby.gameObject;
		lobby.showTutorial = true;
		lobby.tutorialManager = Add<TutorialManager>("Tutorial", null, false);
		lobby.tutorialManager.video = lobby.tutorialManager.With<VideoPlayer>();
		lobby.enableBtn = Blank("tab on");
		lobby.disableBtn = Blank("tab off");
		// The index from Select names one sprite per tab, numbered 0 to 4.
		lobby.enableNameBtn = tabGames.Select((_, t) => Blank("label on " + t)).ToArray();
		lobby.disableNameBtn = tabGames.Select((_, t) => Blank("label off " + t)).ToArray();
		lobby.tabButtons = tabGames.Select((_, t) => Add<Image>("TabButton" + t, lobby).With<Button>()).ToArray();
		foreach (Button button in lobby.tabButtons) Add<Image>("Label", button);
		lobby.tabs = tabGames.Select((games, t) => {
			GameTab tab = Add<GameTab>("Tab" + t, lobby);
			tab.gameButtons = games.Select(game => Add<ImageHover>(game, tab)).ToArray();
			return tab.gameObject;
		}).ToArray();
		// Flattens every tab's game buttons in tab order: GameS2W, Game90, GameDC, GameJJ_PS,
		// GameJJ_16C, GameR, GameAB.
		lobby.gameButtons = lobby.tabs.SelectMany(tab => tab.GetComponent<GameTab>().gameButtons).Select(b => b.gameObject).ToArray();
		// Each button's index is its flat position, except the second, Game90, which gets 18, the
		// only index the tests expect to send join_room.
		for (int i = 0; i < lobby.gameButtons.Length; i++) lobby.gameButtons[i].GetComponent<ImageHover>().index = i == 1 ? 18 : i;
		return ui;
	}

	/// <summary>
	/// Runs one console line, then ten frames. 'type X' sets the selected input field's text.
	/// 'click N' clicks the first active object named N. 'server C' delivers extension reply C. Any
	/// other line is a key held for the first of those frames.
	/// </summary>
	public static void Enter(string line) {
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
			case "type": EventSystem.current.currentSelectedGameObject?.GetComponent<InputField>()?.text = rest; break;
			case "click": GameObject.Find(rest)?.GetComponent<IPointerClickHandler>()?.OnPointerClick(new(EventSystem.current)); break;
			case "server": GameServer.Respond(rest); break;
			default: Input.keys.Add(line); break;
		}
		Engine.Run(1);
	}

	/// <summary>
	/// Starts at the loader and runs three seconds before reading commands until the input ends.
	/// </summary>
	static void Main() {
		Application.version = "1.0";
		BuildLoader();
		Engine.Run(3);
		for (string line; (line = Console.ReadLine()) != null;) Enter(line);
	}
}
