// Stand-in for the Unity engine and its UI: Engine.Frame runs a frame; nothing draws, so what is seen is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine {
	public class Object {
		public string name;
		public static implicit operator bool(Object o) => o != null;
	}

	public class Sprite : Object;
	public class SpaceAttribute(float height) : Attribute;
	public record struct Color(float r, float g, float b, float a);
	public enum KeyCode { Tab, Return, KeypadEnter }

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}

	public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max); }
	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Application {
		public static string version;
		/// <summary>
		/// Only prints the URL here; Unity opens it in the default browser or app.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("open " + url);
	}

	public static class Input {
		public static HashSet<string> keys = new();
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key.ToString());
		public static bool GetKeyDown(string name) => keys.Contains(name);
	}

	public static class Time {
		public const int frameRate = 10;
		public static int frameCount;
		/// <summary>
		/// Time advances a fixed tenth of a second per frame here, unlike Unity, which follows real
		/// elapsed time.
		/// </summary>
		public static float time => (float)frameCount / frameRate;
	}

	public class YieldInstruction {
		internal virtual bool keepWaiting => false;
	}

	public class WaitForSeconds(float seconds) : YieldInstruction {
		float end = Time.time + seconds;
		internal override bool keepWaiting => Time.time < end;
	}

	public class AsyncOperation : YieldInstruction {
		public float progress;
		public bool isDone;
		internal override bool keepWaiting => !isDone;
	}

	public class Coroutine(Component owner, IEnumerator routine) : YieldInstruction {
		internal Component owner = owner;
		bool done;
		YieldInstruction wait;
		internal override bool keepWaiting => !done;

		// True once the routine has ended.
		internal bool Step() {
			while (wait == null || !wait.keepWaiting) {
				if (!routine.MoveNext()) return done = true;
				wait = routine.Current as YieldInstruction;
				if (wait == null) return false;
			}
			return false;
		}
	}

	public class WWW {
		Task<string> task;
		int frame = Time.frameCount;
		public WWW(string url) {
			// If WWW_BASE is set, it replaces the URL's scheme and host and keeps the path;
			// Unity's WWW requests the URL as given.
			string server = Environment.GetEnvironmentVariable("WWW_BASE");
			Uri uri = new(server == null ? url : server + new Uri(url).PathAndQuery);
			task = uri.IsFile ? Read(uri.LocalPath) : new HttpClient().GetStringAsync(uri);
		}
		public bool isDone => Time.frameCount > frame && task.IsCompleted;
		public string text => task.IsCompletedSuccessfully ? task.Result : "";
		public string error => task.Exception?.InnerException.Message;
		static async Task<string> Read(string path) => File.ReadAllText(path);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		internal List<Transform> children = new();
		public Transform parent;
		public Vector3 localScale = new(1, 1, 1);
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// The child is not removed from an earlier parent's children here, unlike Unity, which
		/// moves it.
		/// </summary>
		public void SetParent(Transform p) { parent = p; p.children.Add(this); }
	}

	public class RectTransform : Transform;

	public class GameObject : Object {
		internal static List<GameObject> scene = new();
		internal List<Component> components = new();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<RectTransform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() { T c = new() { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public void SetActive(bool value) {
			if (value == activeSelf) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			Debug.Log((value ? "shown " : "hidden ") + name);
			if (was != activeInHierarchy) Notify(value);
		}

		void Notify(bool active) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>()) if (active) b.Activate(); else b.Deactivate();
			foreach (Transform child in transform.children) if (child.gameObject.activeSelf) child.gameObject.Notify(active);
		}
	}

	public class MonoBehaviour : Component {
		bool awake, enabled, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);

		internal void Wake() { if (!awake) { awake = true; Call("Awake"); } }
		internal void Activate() { Wake(); if (!enabled) { enabled = true; Call("OnEnable"); } }
		internal void Deactivate() { if (enabled) { enabled = false; Call("OnDisable"); } }
		internal void Begin() { if (!started && gameObject.activeInHierarchy) { started = true; Call("Start"); } }
		internal void Tick() { if (started && gameObject.activeInHierarchy) Call("Update"); }

		void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
	}

	public class Animator : MonoBehaviour {
		/// <summary>
		/// Does nothing here, unlike Unity, which blends the animator into the named state.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { }
	}

	public static class Engine {
		static List<Coroutine> coroutines = new();

		public static void Reset() {
			GameObject.scene.Clear();
			coroutines.Clear();
		}

		internal static Coroutine Start(Component owner, IEnumerator routine) {
			Coroutine c = new(owner, routine);
			if (!c.Step()) coroutines.Add(c);
			return c;
		}

		public static void Frame() {
			List<MonoBehaviour> live = GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			live.ForEach(b => b.Wake());
			live.ForEach(b => b.Activate());
			live.ForEach(b => b.Begin());
			live.ForEach(b => b.Tick());
			coroutines.RemoveAll(c => c.owner != null && !c.owner.gameObject.activeInHierarchy);
			foreach (Coroutine c in coroutines.ToList()) if (c.Step()) coroutines.Remove(c);
			Input.keys.Clear();
			Time.frameCount++;
		}

		public static void Run(int seconds) {
			for (int i = 0; i < seconds * Time.frameRate; i++) Frame();
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static Action<string> build;

		public static AsyncOperation LoadSceneAsync(string sceneName) {
			AsyncOperation op = new();
			Engine.Start(null, Load(op, sceneName));
			return op;
		}

		/// <summary>
		/// Progress here rises by 0.3 a frame to 0.9, and a frame later the build callback makes
		/// the new scene, where Unity loads it from the built scene file.
		/// </summary>
		static IEnumerator Load(AsyncOperation op, string sceneName) {
			for (int i = 1; i <= 3; i++) {
				yield return null;
				op.progress = i * 0.3f;
			}
			yield return null;
			foreach (GameObject o in GameObject.scene.Where(o => o.transform.parent == null).ToList()) o.SetActive(false);
			GameObject.scene.Clear();
			Debug.Log("scene " + sceneName);
			build(sceneName);
			op.progress = 1;
			op.isDone = true;
		}
	}
}

namespace UnityEngine.Events {
	public class UnityEvent {
		Action calls;
		public void AddListener(Action call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.EventSystems {
	public class BaseEventData(EventSystem eventSystem);
	public class PointerEventData(EventSystem eventSystem) : BaseEventData(eventSystem);

	public interface IPointerClickHandler {
		void OnPointerClick(PointerEventData eventData);
	}

	public class EventSystem : MonoBehaviour {
		public static EventSystem current;
		public GameObject currentSelectedGameObject { get; private set; }

		void Awake() => current = this;

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) {
			if (selected == currentSelectedGameObject) return;
			currentSelectedGameObject = selected;
			Debug.Log("selected " + selected.name);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		string value;
		public Color color;
		public string text { get => value; set => Debug.Log(gameObject.name + ": " + (this.value = value)); }
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
	}

	public class Slider : MonoBehaviour {
		public float value;
	}

	public class Selectable : MonoBehaviour {
		public Selectable selectOnDown;
		public bool interactable = true;
		public Image image => GetComponent<Image>();
		/// <summary>
		/// Returns only the explicitly set selectOnDown, with none of the automatic navigation
		/// Unity can fall back on.
		/// </summary>
		public Selectable FindSelectableOnDown() => selectOnDown;
		public void Select() => EventSystem.current.SetSelectedGameObject(gameObject, null);
	}

	public class Button : Selectable, IPointerClickHandler {
		public UnityEvent onClick = new();
		public void OnPointerClick(PointerEventData eventData) { if (interactable) onClick.Invoke(); }
	}

	public class InputField : Selectable {
		public string text = "";
		bool activate;
		// Selects the field at its next update, as Unity does.
		public void ActivateInputField() => activate = true;
		public void OnPointerClick(PointerEventData eventData) => ActivateInputField();
		void Update() { if (activate) Select(); activate = false; }
	}
}

namespace UnityEngine.Video {
	public class VideoPlayer : MonoBehaviour {
		/// <summary>
		/// Prepare does nothing and Play only prints here; Unity's VideoPlayer loads and plays its
		/// clip.
		/// </summary>
		public void Prepare() { }
		public void Play() => Debug.Log(gameObject.name + " plays its video");
	}
}
