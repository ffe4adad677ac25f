// Stand-in for the SmartFoxServer client API and the game server (GameServer): any login, no rooms.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace Sfs2X.Entities.Data {
	public interface ISFSObject {
		long GetLong(string key);
		string[] GetUtfStringArray(string key);
	}

	public class SFSObject : ISFSObject {
		Dictionary<string, object> data = new();
		public static SFSObject NewInstance() => new();
		public void PutUtfString(string key, string value) => data[key] = value;
		public void PutBool(string key, bool value) => data[key] = value;
		public void PutInt(string key, int value) => data[key] = value;
		internal object this[string key] { set => data[key] = value; }
		public long GetLong(string key) => (long)data[key];
		public string[] GetUtfStringArray(string key) => (string[])data[key];
		public override string ToString() => string.Join(", ", data.Select(p => p.Key + "=" + p.Value));
	}
}

namespace Sfs2X.Core {
	public class BaseEvent {
		public string Type;
		public Dictionary<string, object> Params;
	}

	public class SFSEvent : BaseEvent {
		public const string LOGIN = "login", EXTENSION_RESPONSE = "extensionResponse";
	}

	public delegate void EventListenerDelegate(BaseEvent evt);
}

namespace Sfs2X.Requests {
	public interface IRequest;

	public class LoginRequest(string userName, string password, string zoneName) : IRequest {
		internal string userName = userName, zoneName = zoneName;
	}

	public class ExtensionRequest(string extCmd, ISFSObject parameters) : IRequest {
		internal string extCmd = extCmd;
		internal ISFSObject parameters = parameters;
	}
}

namespace Sfs2X {
	public class SmartFox {
		Dictionary<string, EventListenerDelegate> listeners = new();
		Queue<BaseEvent> events = new();

		/// <summary>
		/// A second listener for the same type replaces the first here, whereas SmartFox keeps
		/// both.
		/// </summary>
		public void AddEventListener(string eventType, EventListenerDelegate listener) => listeners[eventType] = listener;
		/// <summary>
		/// No connection event follows here, unlike SmartFox, which reports the result as
		/// SFSEvent.CONNECTION.
		/// </summary>
		public void Connect(string host, int port) => GameServer.Connect(this, host, port);
		public void Send(IRequest request) => GameServer.Receive(request);

		/// <summary>
		/// An event whose type has no listener throws here, whereas SmartFox skips it.
		/// </summary>
		public void ProcessEvents() {
			while (events.TryDequeue(out BaseEvent evt)) listeners[evt.Type](evt);
		}

		internal void Dispatch(string type, Dictionary<string, object> parameters) => events.Enqueue(new() { Type = type, Params = parameters });
	}

	public static class GameServer {
		static SmartFox client;

		internal static void Connect(SmartFox from, string host, int port) {
			Console.WriteLine($"server: client connected to {host}:{port}");
			client = from;
		}

		internal static void Receive(IRequest request) {
			if (request is LoginRequest login) {
				Console.WriteLine($"server: login {login.userName} in zone {login.zoneName}");
				string[] games = (Environment.GetEnvironmentVariable("SFS_GAMES") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
				client.Dispatch(SFSEvent.LOGIN, new() { ["data"] = new SFSObject { ["games"] = games } });
			} else if (request is ExtensionRequest ext) {
				Console.WriteLine($"server: {ext.extCmd} {ext.parameters}");
				if (ext.extCmd == "join_room") Respond(ext.extCmd, new SFSObject { ["error_code"] = 1L });
			}
		}

		public static void Respond(string cmd, SFSObject parameters = null) {
			client.Dispatch(SFSEvent.EXTENSION_RESPONSE, new() { ["cmd"] = cmd, ["params"] = parameters ?? new() });
		}
	}
}
