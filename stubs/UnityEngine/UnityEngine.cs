// A plain stand-in for the Unity engine, not Unity: only the members that src/ calls, plus the few
// marked host-side that the console host in example/ and the tests call to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		// Removal happens at the end of the frame, or after t scaled seconds.
		public static void Destroy (Object obj, float t = 0) {
			var go = (GameObject)obj;
			if (t > 0) Host.At (go, Time.time + t, () => Host.doomed.Add (go));
			else Host.doomed.Add (go);
		}

		// A live copy named "<name>(Clone)"; fields that pointed at the original's own parts point at the copy's.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var from = original as GameObject;
			var copy = new GameObject (from.name + "(Clone)");
			var map = new Dictionary<object, object> { [from] = copy };
			copy.components = from.components.Select (c => (Component)(map[c] = c.Copy ())).ToList ();
			foreach (var c in copy.components)
				for (var type = c.GetType (); type != null; type = type.BaseType)
					foreach (var f in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is object value && map.TryGetValue (value, out var to)) f.SetValue (c, to);
			copy.transform = copy.GetComponent<Transform> ();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Send (copy, "Awake");
			return copy as T;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name, params Type[] components) {
			this.name = name;
			transform = AddComponent<Transform> ();
			foreach (var type in components) AddComponent (type);
			Host.objects.Add (this);
		}

		public static GameObject Find (string name) => Host.objects.Find (o => o.name == name);

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		// A RectTransform takes the place of the Transform.
		public Component AddComponent (Type type) {
			Application.constructing = true;
			Component c;
			try { c = (Component)Activator.CreateInstance (type); } finally { Application.constructing = false; }
			c.gameObject = this;
			if (c is Transform t) { components.Remove (transform); transform = t; }
			components.Add (c);
			return c;
		}

		public void SendMessage (string methodName) => Host.Send (this, methodName);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal Component Copy () => (Component)MemberwiseClone ();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Runs to the first yield now; a WaitForSeconds resumes it after that many scaled seconds.
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) Host.At (gameObject, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), () => StartCoroutine (routine));
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) => Repeat (methodName, Time.time + time, repeatRate);

		void Repeat (string methodName, float due, float repeatRate) =>
			Host.At (gameObject, due, () => { Host.Call (this, methodName); Repeat (methodName, due + repeatRate, repeatRate); });
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public void Translate (float x, float y, float z) => position = new Vector3 (position.x + x, position.y + y, position.z + z);
	}

	public class RectTransform : Transform {
		public enum Axis { Horizontal, Vertical }
		public Vector2 sizeDelta;

		public void SetSizeWithCurrentAnchors (Axis axis, float size) {
			if (axis == Axis.Horizontal) sizeDelta.x = size;
			else sizeDelta.y = size;
		}
	}

	public class Rigidbody2D : Component { public Vector2 velocity; }

	// Its box is the object's position +- localScale / 2.
	public class Collider2D : Component { }

	public class Renderer : Component { public Bounds bounds => new Bounds { size = transform.localScale }; }

	public struct Bounds { public Vector3 size; }

	public class SpriteRenderer : Renderer { public Color color = new Color (1, 1, 1, 1); }

	public class TextMesh : Component { public string text; }

	public class GUIText : Component { public string text; }

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play () => isPlaying = true;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator * (Vector3 v, float d) => new Vector3 (v.x * d, v.y * d, v.z * d);
	}

	public struct Quaternion { public static Quaternion identity; }

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Time { public static float time, deltaTime, timeScale = 1; }

	public static class Input {
		public static Vector3 acceleration;
		public static float horizontal; // host-side: the Horizontal axis held
		public static bool fire1;       // host-side: Fire1 went down this frame
		public static float GetAxis (string axisName) => axisName == "Horizontal" ? horizontal : 0;
		public static bool GetButtonDown (string buttonName) => buttonName == "Fire1" && fire1;
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static void SetInt (string key, int value) => ints[key] = value;
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
	}

	public static class Application {
		// Like Unity's: no separator at the end, and not to be read while a component is constructed.
		internal static bool constructing;
		public static string persistentDataPath => constructing
			? throw new InvalidOperationException ("persistentDataPath can't be read in a constructor or field initializer; read it in Awake or Start")
			: System.IO.Path.TrimEndingDirectorySeparator (Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH") ?? System.IO.Path.GetTempPath ());
		public static event Action quitting;
		public static void Quit () => quitting?.Invoke ();
	}

	public enum ScreenOrientation { LandscapeLeft, AutoRotation }

	public static class Screen {
		public static ScreenOrientation orientation;
		public static bool autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true,
			autorotateToPortrait = true, autorotateToPortraitUpsideDown = true;
	}

	// Host-side: the frame loop and the scene's live objects, which Unity keeps to itself.
	public static class Host {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject> ();
		internal static string load;
		static readonly List<(GameObject owner, float due, Action act)> timers = new List<(GameObject, float, Action)> ();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();
		static HashSet<Renderer> seen = new HashSet<Renderer> ();

		// Takes an object out of the scene to serve as a prefab: no messages, not found.
		public static GameObject Prefab (GameObject go) {
			objects.Remove (go);
			return go;
		}

		internal static void At (GameObject owner, float due, Action act) => timers.Add ((owner, due, act));

		internal static void Send (GameObject go, string message, params object[] args) {
			foreach (var b in go.components.OfType<MonoBehaviour> ().ToList ()) Call (b, message, args);
		}

		internal static void Call (MonoBehaviour b, string message, params object[] args) =>
			b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);

		static List<T> All<T> () => objects.SelectMany (o => o.components).OfType<T> ().ToList ();

		static bool Overlap (Vector3 p, Vector3 size, Transform b) =>
			Math.Abs (p.x - b.position.x) < (size.x + b.localScale.x) / 2 && Math.Abs (p.y - b.position.y) < (size.y + b.localScale.y) / 2;

		// One frame of 1/60 s: physics and triggers, Start and Update, due timers, visibility, then removals and scene loads.
		public static void Frame () {
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			foreach (var rb in All<Rigidbody2D> ()) {
				var p = rb.transform.position;
				rb.transform.position = new Vector3 (p.x + rb.velocity.x * Time.deltaTime, p.y + rb.velocity.y * Time.deltaTime, p.z);
			}
			var colliders = All<Collider2D> ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if ((a.GetComponent<Rigidbody2D> () != null || b.GetComponent<Rigidbody2D> () != null)
						&& Overlap (a.transform.position, a.transform.localScale, b.transform) && now.Add ((a, b)) && !touching.Contains ((a, b))) {
						Send (a.gameObject, "OnTriggerEnter2D", b);
						Send (b.gameObject, "OnTriggerEnter2D", a);
					}
				}
			touching = now;
			foreach (var b in All<MonoBehaviour> ()) {
				Start (b);
				Call (b, "Update");
			}
			foreach (var t in timers.Where (t => t.due <= Time.time).ToList ()) {
				timers.Remove (t);
				if (objects.Contains (t.owner)) t.act ();
			}
			// The view is x +-32, y +-18; a renderer that was inside and leaves it is told.
			var shown = All<Renderer> ().Where (r => Overlap (new Vector3 (), new Vector3 (64, 36, 0), r.transform)).ToHashSet ();
			foreach (var r in seen.Where (r => !shown.Contains (r) && objects.Contains (r.gameObject))) Send (r.gameObject, "OnBecameInvisible");
			seen = shown;
			objects.RemoveAll (doomed.Contains);
			doomed.Clear ();
			Input.fire1 = false;
			if (load != null) {
				objects.Clear ();
				timers.Clear ();
				SceneManagement.SceneManager.sceneName = load;
				load = null;
				SceneManagement.SceneManager.scenes[SceneManagement.SceneManager.sceneName] ();
				// As in Unity, a loaded scene wakes and starts before its first frame is shown.
				var behaviours = All<MonoBehaviour> ();
				foreach (var b in behaviours) Call (b, "Awake");
				foreach (var b in behaviours) Start (b);
			}
		}

		static void Start (MonoBehaviour b) {
			if (!b.started) {
				b.started = true;
				Call (b, "Start");
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> (); // host-side: how each scene is built
		public static string sceneName; // host-side: the scene loaded

		// The scene is built at the end of the frame; one that is not in the build fails loudly.
		public static void LoadScene (string sceneName) {
			if (!scenes.ContainsKey (sceneName)) throw new ArgumentException ("Scene '" + sceneName + "' is not in the build");
			Host.load = sceneName;
		}
	}
}
