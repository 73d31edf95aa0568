// Stand-in for the game engine's API (namespaces UnityEngine and UnityEngine.UI); it is not the engine.
// It holds what the scripts of src/, the Lean stand-in and the example call, and does for the scripts
// what the engine does, in plain form: Awake and OnEnable, a frame step (Start, FixedUpdate, Update,
// coroutines, OnGUI), one frame of input and level loads. No rendering, physics solving or audio:
// the host tells of contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => this / magnitude;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public struct Color {
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class Object {
		public string name;

		/// <summary>
		/// Clones a GameObject with its children and components; a reference inside the clone to the
		/// original or its parts points at the clone's.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object> ();
			GameObject go = Engine.Clone ((GameObject)original, null, map);
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour> ()) {
				b.routines = new List<(IEnumerator, float)> ();
				for (Type t = b.GetType (); t != typeof (MonoBehaviour); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue (b) is Object o && map.TryGetValue (o, out Object clone)) f.SetValue (b, clone);
					}
				}
			}
			go.transform.position = position;
			go.transform.rotation = rotation;
			if (go.activeSelf) Engine.Switch (go, true);
			return go;
		}

		public static void Destroy (Object obj) {
			var go = (GameObject)obj;
			if (go.activeInHierarchy) Engine.Switch (go, false);
			go.transform.SetParent (null);
			Engine.Unlist (go);
		}

		internal Object Copy () => (Object)MemberwiseClone ();
	}

	public class Material : Object {
		public Material (string name) { this.name = name; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true, listed = true;

		/// <summary>A new object stands in the scene until it is destroyed or taken out as a prefab.</summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.Switch (this, value);
		}

		public T GetComponent<T> () {
			foreach (Component c in components) if (c is T t) return t;
			return default;
		}

		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		/// <summary>Calls the method of that name, public or not, on each component that has one.</summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray ()) Engine.Call (c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	/// <summary>
	/// Position is kept relative to the parent; rotation is kept but not applied, so Translate moves
	/// along the world's axes and forward is the direction of the last LookAt.
	/// </summary>
	public class Transform : Component, IEnumerable {
		public Transform parent;
		List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation;
		public Vector3 forward = new Vector3 (0, 0, 1);

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void SetParent (Transform p) {
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}

		public void Translate (float x, float y, float z) { localPosition += new Vector3 (x, y, z); }
		public void LookAt (Vector3 target) { forward = (target - position).normalized; }
		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<(IEnumerator body, float wake)> routines = new List<(IEnumerator, float)> ();

		public void StartCoroutine (IEnumerator routine) { Advance (routine); }

		/// <summary>Runs a coroutine to its next yield; a WaitForSeconds holds it until its time has passed.</summary>
		internal void Advance (IEnumerator body) {
			if (body.MoveNext ()) routines.Add ((body, Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;

		/// <summary>A force acts for one physics step, so the velocity gains force / mass times the step.</summary>
		public void AddForce (Vector3 force) { velocity += force * (Engine.step / mass); }
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public class Renderer : Component {
		public Material material;
	}

	public class Light : Behaviour {
	}

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public static Camera main => Engine.scene.FirstOrDefault (go => go.tag == "MainCamera" && go.activeInHierarchy)?.GetComponent<Camera> ();
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	/// <summary>Kept in memory for the process, so they outlive level loads as saved prefs do.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) => ints.TryGetValue (key, out int value) ? value : 0;
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Application {
		public static int loadedLevel;
		public static void LoadLevel (int index) { Engine.pending = index; }
		public static void OpenURL (string url) { Engine.url = url; }
		public static void Quit () { Engine.quit = true; }
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public static class Screen {
		public static int width = 1080, height = 1920;
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
	}

	public static class GUI {
		public static void Label (Rect position, string text, GUIStyle style) { Engine.labels.Add (text); }
	}

	public static class Mathf {
		public static float Sin (float f) => (float)Math.Sin (f);
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public enum KeyCode { None, Escape, Space, Return }

	/// <summary>A key the host sets is held, and pressed, for one frame.</summary>
	public static class Input {
		public static int touchCount => Engine.touches;
		public static bool anyKey => Engine.keys.Count > 0;
		public static bool GetKey (KeyCode key) => Engine.keys.Contains (key);
		public static bool GetKeyDown (KeyCode key) => Engine.keys.Contains (key);
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	/// <summary>
	/// The engine's part that a host drives: the scene, the frame step, one frame of input, and what
	/// the scripts asked of the host (a URL opened, a quit).
	/// </summary>
	public static class Engine {
		public const float step = 0.02f;
		public static List<GameObject> scene = new List<GameObject> ();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static int touches;
		public static List<string> labels = new List<string> ();
		public static string url;
		public static bool quit;
		internal static int pending = -1;
		static Action build;
		static int frame;

		/// <summary>Clears the scene, has the host build the level again, then wakes its active objects.</summary>
		public static void Load (Action build) {
			Engine.build = build;
			foreach (GameObject go in scene.ToArray ()) if (go.transform.parent == null) Object.Destroy (go);
			build ();
			foreach (GameObject go in scene.ToArray ()) if (go.transform.parent == null && go.activeSelf) Switch (go, true);
		}

		/// <summary>Takes an object and its children out of the scene: a destroyed object, or a prefab.</summary>
		public static void Unlist (GameObject go) {
			go.listed = false;
			scene.Remove (go);
			foreach (Transform child in go.transform) Unlist (child.gameObject);
		}

		public static void Step () {
			if (pending >= 0) {
				Application.loadedLevel = pending;
				pending = -1;
				Load (build);
			}
			Time.deltaTime = step;
			Time.time = ++frame * step;
			Each (null);
			Each ("FixedUpdate");
			Each ("Update");
			foreach (MonoBehaviour b in Live ()) {
				foreach (var r in b.routines.ToArray ()) if (Time.time >= r.wake && b.routines.Remove (r)) b.Advance (r.body);
			}
			labels.Clear ();
			Each ("OnGUI");
			keys.Clear ();
			touches = 0;
		}

		static List<MonoBehaviour> Live () => scene.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToList ();

		static bool Alive (MonoBehaviour b) => b.gameObject.listed && b.gameObject.activeInHierarchy && b.enabled;

		/// <summary>Sends a message to the live scripts; one that has not started yet gets Start first.</summary>
		static void Each (string message) {
			foreach (MonoBehaviour b in Live ()) {
				if (!Alive (b)) continue;
				if (!b.started) {
					b.started = true;
					Call (b, "Start");
				}
				if (message != null) Call (b, message);
			}
		}

		internal static void Call (Component c, string method, object arg = null) {
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new [] { arg }, null);
		}

		/// <summary>
		/// An object coming into the active scene wakes (Awake once, then OnEnable); one leaving it gets
		/// OnDisable, and its coroutines end. Children follow while they are active themselves.
		/// </summary>
		internal static void Switch (GameObject go, bool on) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToArray ()) {
				if (!on && !b.awoken) continue;
				if (!b.awoken) {
					b.awoken = true;
					Call (b, "Awake");
				}
				if (b.enabled) Call (b, on ? "OnEnable" : "OnDisable");
				if (!on) b.routines.Clear ();
			}
			foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Switch (child.gameObject, on);
		}

		internal static GameObject Clone (GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject (original.name) { tag = original.tag, active = original.active };
			go.transform.SetParent (parent);
			go.transform.localPosition = original.transform.localPosition;
			map[original] = go;
			map[original.transform] = go.transform;
			foreach (Component c in original.components.Where (c => !(c is Transform))) {
				var copy = (Component)c.Copy ();
				copy.gameObject = go;
				go.components.Add (copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transform) Clone (child.gameObject, go.transform, map);
			return go;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}
}
