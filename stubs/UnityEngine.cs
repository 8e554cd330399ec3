// Stand-in for the Unity engine (namespaces UnityEngine, UnityEngine.Events, UnityEngine.UI and
// UnityEngine.EventSystems). It keeps the values that the scripts set, sends them their messages
// and runs their coroutines, Invoke calls and scenes frame by frame, driven by Engine.Frame().
// Nothing is rendered: a Transform keeps its values with no matrix maths.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {

	/// <summary>
	/// The engine's loop, which Unity runs itself: the start program registers the scene builders,
	/// points the gaze and runs the frames.
	/// </summary>
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static GameObject gaze;

		static GameObject gazed;
		static int frameCount;
		static string sceneToLoad;
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<IEnumerator> routines = new List<IEnumerator>();
		static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<AsyncOperation> operations = new List<AsyncOperation>();

		public static void Frame() {
			Time.time = ++frameCount * Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (started.Add(behaviour)) {
					Send(behaviour, "Start");
				}
			}
			// Unity sends OnMouseEnter, OnMouseOver and OnMouseExit for the mouse over a collider;
			// here the object set as Engine.gaze gets them while it is active, with no collider
			// needed.
			GameObject hit = gaze != null && gaze.activeInHierarchy ? gaze : null;
			if (hit != gazed) {
				SendAll(gazed, "OnMouseExit");
				SendAll(hit, "OnMouseEnter");
				gazed = hit;
			}
			SendAll(hit, "OnMouseOver");
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (started.Contains(behaviour)) {
					Send(behaviour, "Update");
				}
			}
			foreach (IEnumerator routine in routines.ToArray()) {
				AsyncOperation waitingFor = routine.Current as AsyncOperation;
				if ((waitingFor == null || waitingFor.isDone) && !routine.MoveNext()) {
					routines.Remove(routine);
				}
			}
			foreach (var call in invokes.Where(call => call.due <= Time.time).ToList()) {
				invokes.Remove(call);
				Send(call.target, call.method);
			}
			foreach (AsyncOperation operation in operations) {
				if (operation.progress < 0.9f) {
					operation.progress = Math.Min(0.9f, operation.progress + 0.1f);
				} else if (operation.allowSceneActivation) {
					operation.progress = 1;
					operation.isDone = true;
					sceneToLoad = operation.scene;
				}
			}
			operations.RemoveAll(operation => operation.isDone);
			if (sceneToLoad != null) {
				Load(sceneToLoad);
			}
		}

		static void Load(string name) {
			objects.Clear();
			started.Clear();
			routines.Clear();
			invokes.Clear();
			operations.Clear();
			gaze = gazed = null;
			sceneToLoad = null;
			Action build;
			if (scenes.TryGetValue(name, out build)) {
				build();
			}
			Console.WriteLine("Loaded scene " + name);
		}

		static List<MonoBehaviour> Behaviours() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void SendAll(GameObject target, string method) {
			if (target != null) {
				foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList()) {
					Send(behaviour, method);
				}
			}
		}

		static void Send(MonoBehaviour target, string method) {
			MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (found != null) {
				found.Invoke(target, null);
			}
		}

		internal static void LoadLevel(string name) {
			sceneToLoad = name;
		}

		internal static AsyncOperation LoadLevelAsync(string name) {
			AsyncOperation operation = new AsyncOperation { scene = name };
			operations.Add(operation);
			return operation;
		}

		internal static void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				routines.Add(routine);
			}
		}

		internal static void Invoke(MonoBehaviour target, string method, float time) {
			invokes.Add((target, method, Time.time + time));
		}
	}

	public class Object {
		public string name { get; set; }

		/// <summary>Copies the object with its components and children; the copy's fields that
		/// point inside the original point inside the copy.</summary>
		public static GameObject Instantiate(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, map);
			copy.name = original.name + "(Clone)";
			foreach (Component component in map.Values.OfType<Component>().Where(c => !(c is Transform))) {
				for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = field.GetValue(component) as Object;
						Object copied;
						if (value != null && map.TryGetValue(value, out copied)) {
							field.SetValue(component, copied);
						}
					}
				}
			}
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components.Where(c => !(c is Transform))) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, map).transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component {
			return components.OfType<T>().ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		/// <summary>Looks at this object, then at its children.</summary>
		public T GetComponentInChildren<T>() where T : Component {
			T found = GetComponent<T>();
			// Inactive children are searched too, unlike Unity's default, which skips inactive
			// objects unless includeInactive is true.
			foreach (Transform child in transform.children) {
				found = found ?? child.GetComponentInChildren<T>();
			}
			return found;
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(routine);
		}

		public void Invoke(string methodName, float time) {
			Engine.Invoke(this, methodName, time);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}
	}

	public class RectTransform : Transform {
		public Vector2 offsetMax;
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}

	/// <summary>Keeps the Euler angles that it was made from.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion { eulerAngles = euler };
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color clear = new Color(0, 0, 0, 0);
		public static readonly Color white = new Color(1, 1, 1, 1);
		public static readonly Color black = new Color(0, 0, 0, 1);

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color from, Color to, float t) {
			t = Mathf.Clamp(t, 0, 1);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public static class Mathf {
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 0.1 s, so each Engine.Frame advances Time.time by a tenth of a second; Unity
		/// measures each frame's real length.
		/// </summary>
		public static float deltaTime { get { return 0.1f; } }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

	public static class Screen {
		static ScreenOrientation current;

		/// <summary>
		/// Always 1920 here; Unity gives the real screen height in pixels.
		/// </summary>
		public static int height { get { return 1920; } }

		public static ScreenOrientation orientation {
			get { return current; }
			set {
				if (value != current) {
					Console.WriteLine("Screen orientation: " + value);
				}
				current = value;
			}
		}
	}

	public enum DeviceOrientation { Unknown, Portrait, LandscapeLeft, LandscapeRight }

	public enum KeyCode { Escape }

	/// <summary>The device's state, which the start program sets.</summary>
	public static class Input {
		public static DeviceOrientation deviceOrientation;
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) {
			return keysHeld.Contains(key);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		/// <summary>
		/// The working directory here, so a process started in a fresh folder finds no saved
		/// preferences; Unity uses the platform's own per-app folder.
		/// </summary>
		public static string persistentDataPath = Directory.GetCurrentDirectory();

		/// <summary>This machine's own network: reachable while an interface other than loopback is up.</summary>
		public static NetworkReachability internetReachability {
			get {
				return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
					? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}

		/// <summary>The scene is replaced at the end of the frame.</summary>
		public static void LoadLevel(string name) {
			Engine.LoadLevel(name);
		}

		public static AsyncOperation LoadLevelAsync(string name) {
			return Engine.LoadLevelAsync(name);
		}

		public static void OpenURL(string url) {
			// Only prints the address; Unity opens it in a browser.
			Console.WriteLine("Open URL: " + url);
		}
	}

	/// <summary>A scene that loads over some frames; a coroutine that yields it waits until it is done.</summary>
	public class AsyncOperation {
		internal string scene;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Resources {
		/// <summary>One asset a file of the folder Resources/path beside the program, in name order.</summary>
		public static T[] LoadAll<T>(string path) where T : Object, new() {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			// Each asset is a new empty object with only its file's name; Unity would load the
			// asset's contents.
			return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
		}
	}

	/// <summary>Hands on to the framework's JSON serializer, with the public fields.</summary>
	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) {
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		public static T FromJson<T>(string json) {
			return JsonSerializer.Deserialize<T>(json, options);
		}
	}

	public class Sprite : Object {
	}

	public class Material : Object {
	}

	public class Renderer : Component {
		public Material material;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class AudioSource : Component {
		public float volume = 1;
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			calls.Add(call);
		}

		public void Invoke() {
			foreach (UnityAction call in calls) {
				call();
			}
		}
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
	}

	public class PointerEventData {
		public PointerEventData(EventSystem eventSystem) {
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Text : MonoBehaviour {
		public string text = "";
		public Color color = Color.black;
	}

	public class RawImage : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Button : MonoBehaviour {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();

		/// <summary>Runs onClick when the button is interactable.</summary>
		public void OnPointerClick(PointerEventData eventData) {
			if (interactable) {
				onClick.Invoke();
			}
		}
	}
}
