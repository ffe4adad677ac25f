/*
 * Connects to a SmartFox server in Awake and relays its events. A login reply stores the assigned
 * game names and opens the lobby. Extension replies reach onExtensionResponse subscribers as
 * command name and parameters. Events wait in a queue until Update calls ProcessEvents, so each
 * reply is handled on a frame after its request.
 */
using UnityEngine;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

namespace Aptitude {
	public class SFSConnect : MonoBehaviour {

		public static SFSConnect Instance;

		public event System.Action<string, ISFSObject> onExtensionResponse;

		public string host;
		public int port;
		public string zone;

		SmartFox sfs;

		/// <summary>
		/// host, port and zone must be set before Awake, which starts the connection at once.
		/// </summary>
		void Awake() {
			Instance = this;
			sfs = new SmartFox();
			sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
			sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, evt => onExtensionResponse?.Invoke((string)evt.Params["cmd"], (ISFSObject)evt.Params["params"]));
			sfs.Connect(host, port);
		}

		void Update() {
			sfs.ProcessEvents();
		}

		public void Login(string userName, string password) {
			sfs.Send(new LoginRequest(userName, password, zone));
		}

		public void JoinRoom(string game, bool print, int timerIndex) {
			SFSObject data = SFSObject.NewInstance();
			data.PutUtfString("game", game);
			data.PutBool("print", print);
			data.PutInt("timerIndex", timerIndex);
			sfs.Send(new ExtensionRequest("join_room", data));
		}

		void OnLogin(BaseEvent evt) {
			GameController.Instance.assignedGames = ((ISFSObject)evt.Params["data"]).GetUtfStringArray("games");
			UIManager.Instance.login.StopLoaderAnim();
			UIManager.Instance.lobby.GetComponent<LobbyCS>().OnLobbyJoined();
		}
	}
}
