// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, and the
// host's frame loop (Engine). No renderer, audio device or physics solver: colliders are spheres,
// and sounds, animations and screenshots are recorded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static float frameTime = 0.02f;
		public static string[] buildList;
		public static Action<int> buildScene;
		public static int pending = -1;
		public static List<GameObject> objects = new List<GameObject> ();
		// What the scene asked of the world: logs, sounds, ads, files.
		public static List<string> events = new List<string> ();
		static List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>> ();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();

		public static void Record (string e) { events.Add (e); }

		public static void Later (float t, Action a) { timers.Add (new KeyValuePair<float, Action> (Time.time + t, a)); }

		/// <summary>
		/// The coroutine stops only when its owner is destroyed. Unity also stops it when the
		/// object is deactivated.
		/// </summary>
		public static void Step (IEnumerator e, GameObject owner) {
			if (owner.destroyed || !e.MoveNext ())
				return;
			var wait = e.Current as WaitForSeconds;
			Later (wait == null ? 0 : wait.seconds, () => Step (e, owner));
		}

		public static void Frame () {
			if (pending >= 0) {
				foreach (var o in objects)
					o.destroyed = true;
				objects.Clear ();
				timers.Clear ();
				touching.Clear ();
				Application.loadedLevel = pending;
				pending = -1;
				buildScene (Application.loadedLevel);
			}
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += frameTime;
			foreach (var t in timers.Where (t => t.Key <= Time.time).ToList ()) {
				timers.Remove (t);
				t.Value ();
			}
			var live = objects.ToList ();
			foreach (var o in live)
				if (o.activeInHierarchy && !o.awoken) {
					o.awoken = true;
					foreach (var b in Behaviours (o).ToList ())
						Call (b, "Awake");
				}
			foreach (var b in live.SelectMany (Behaviours).ToList ())
				if (Runs (b) && !b.started) {
					b.started = true;
					Call (b, "Start");
				}
			foreach (var b in live.SelectMany (Behaviours).ToList ())
				if (Runs (b) && b.started)
					Call (b, "Update");
			if (Time.timeScale > 0)
				Contacts ();
			Input.keysDown.Clear ();
			Input.mouseDown = false;
		}

		static IEnumerable<MonoBehaviour> Behaviours (GameObject o) { return o.components.OfType<MonoBehaviour> (); }

		static bool Runs (MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.destroyed; }

		// Calls a script message by name, private or public, as Unity does; an exception is logged and the game goes on.
		public static void Call (MonoBehaviour b, string message, object arg = null) {
			var m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || b.gameObject.destroyed)
				return;
			try {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : new [] { arg });
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException.GetType ().Name + " in " + b.GetType ().Name + "." + message);
			}
		}

		public static void Send (GameObject o, string message, object arg) {
			foreach (var b in Behaviours (o).ToList ())
				Call (b, message, arg);
		}

		public static List<Collider> Colliders () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider> ()).Where (c => c.enabled).ToList ();
		}

		public static bool Overlap (Collider a, Collider b) {
			return a.gameObject != b.gameObject && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius;
		}

		/// <summary>
		/// Any two overlapping enabled colliders touch here, while Unity needs a Rigidbody on one
		/// of them. This stub never sends OnTriggerExit, OnCollisionStay or OnCollisionExit, and
		/// colliders never push each other apart, unlike Unity.
		/// </summary>
		static void Contacts () {
			var cs = Colliders ();
			var now = new HashSet<Tuple<Collider, Collider>> ();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++) {
					Collider a = cs [i], b = cs [j];
					if (!Overlap (a, b))
						continue;
					var pair = Tuple.Create (a, b);
					now.Add (pair);
					bool first = !touching.Contains (pair);
					if (a.isTrigger || b.isTrigger) {
						if (first) {
							Send (a.gameObject, "OnTriggerEnter", b);
							Send (b.gameObject, "OnTriggerEnter", a);
						}
						Send (a.gameObject, "OnTriggerStay", b);
						Send (b.gameObject, "OnTriggerStay", a);
					} else if (first) {
						Send (a.gameObject, "OnCollisionEnter", new Collision { transform = b.transform });
						Send (b.gameObject, "OnCollisionEnter", new Collision { transform = a.transform });
					}
				}
			touching = now;
		}

		public static void Remove (GameObject o) {
			if (o.transform.parent != null)
				o.transform.parent.children.Remove (o.transform);
			o.destroyed = true;
			objects.Remove (o);
			foreach (var c in o.transform.children.ToList ())
				Remove (c.gameObject);
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// This stub only destroys GameObjects: a component passed in throws InvalidCastException
		/// when the timer fires. In Unity, the same call removes just that component.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) {
			Engine.Later (t, () => Engine.Remove ((GameObject)obj));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true, awoken, destroyed;
		public List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new () {
			var c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		/// <summary>
		/// A tag that is not defined gives an empty result in this stub, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray (); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public new string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public bool CompareTag (string tag) { return gameObject.tag == tag; }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public bool started;
		public void Invoke (string method, float time) { Engine.Later (time, () => Engine.Call (this, method)); }
		public void StartCoroutine (IEnumerator routine) { Engine.Step (routine, gameObject); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public List<Transform> children = new List<Transform> ();
		Transform up;

		// A new parent keeps the world position and rotation.
		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (up != null)
					up.children.Remove (this);
				up = value;
				if (up != null)
					up.children.Add (this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position {
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : Quaternion.Inverse (up.rotation) * (value - up.position); }
		}
		public Quaternion rotation {
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse (up.rotation) * value; }
		}
		public Transform root { get { return up == null ? this : up.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 TransformDirection (Vector3 v) { return rotation * v; }
		public void Rotate (Vector3 eulers) { rotation = rotation * Quaternion.Euler (eulers); }
		public void LookAt (Transform target) { rotation = Quaternion.LookRotation (target.position - position); }

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (); } }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt (sqrMagnitude); } }
		public Vector3 normalized { get { return magnitude == 0 ? zero : this * (1 / magnitude); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			axis = axis.normalized;
			double half = angle * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (half));
		}

		public static Quaternion Euler (Vector3 e) {
			return AngleAxis (e.y, Vector3.up) * AngleAxis (e.x, Vector3.right) * AngleAxis (e.z, Vector3.forward);
		}

		// Turns about the world up axis, then tilts, so that forward points along f.
		public static Quaternion LookRotation (Vector3 f) {
			if (f.sqrMagnitude == 0)
				return identity;
			f = f.normalized;
			return AngleAxis ((float)(Math.Atan2 (f.x, f.z) * 180 / Math.PI), Vector3.up) * AngleAxis ((float)(-Math.Asin (f.y) * 180 / Math.PI), Vector3.right);
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			t = Math.Max (0, Math.Min (1, t));
			if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0)
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			var q = new Quaternion (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float n = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion p = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (p.x, p.y, p.z);
		}
	}

	public static class Time {
		public static float deltaTime, time, unscaledTime, timeScale = 1;
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application {
		public static int loadedLevel;
		public static RuntimePlatform platform;
		public static bool quit;

		public static void LoadLevel (int index) { Load (index, index.ToString ()); }
		public static void LoadLevel (string name) { Load (Array.IndexOf (Engine.buildList, name), name); }

		// Loads at the start of the next frame; a scene not in the build list is reported and nothing loads.
		static void Load (int index, string name) {
			if (index < 0 || index >= Engine.buildList.Length)
				Debug.Log ("Scene " + name + " couldn't be loaded: it is not in the build list");
			else
				Engine.pending = index;
		}

		public static void Quit () { quit = true; }

		// No renderer: the screenshot is a blank placeholder file.
		public static void CaptureScreenshot (string filename, int superSize) {
			File.WriteAllBytes (filename, new byte [0]);
			Engine.Record ("file: " + filename);
		}
	}

	// Ints kept in one small file in the working folder, so progress stays from one start to the next.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		public static Dictionary<string, int> All {
			get {
				if (prefs == null)
					prefs = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
				return prefs;
			}
		}

		public static int GetInt (string key) {
			int value;
			All.TryGetValue (key, out value);
			return value;
		}

		/// <summary>
		/// The file is rewritten on every call. Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt (string key, int value) {
			All [key] = value;
			File.WriteAllLines (file, All.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () {
			All.Clear ();
			File.Delete (file);
		}
	}

	public static class Debug {
		public static void Log (object message) { Engine.Record ("log: " + message); }
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Stationary }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// Set by the host: keys and mouse button pressed this frame, the button held, touches.
	public static class Input {
		public static List<KeyCode> keysDown = new List<KeyCode> ();
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld;
		public static Touch[] touches = new Touch [0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }
		/// <summary>
		/// The button number is ignored here, so every button reads as the one held. Unity tracks
		/// each mouse button separately.
		/// </summary>
		public static bool GetMouseButton (int button) { return mouseHeld; }
		public static bool GetMouseButtonDown (int button) { return mouseDown; }
	}

	public static class Screen {
		/// <summary>
		/// The size is fixed, while Unity reports the real window size. Here Utils.getX scales by
		/// 1280 / 800, which is 1.6.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled); }
		}
		public Vector3 ScreenToViewportPoint (Vector3 p) { return new Vector3 (p.x / Screen.width, p.y / Screen.height, p.z); }
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component {
		public bool enabled = true, isTrigger;
		public float radius = 0.5f;
	}

	public class Collision {
		public Transform transform;
	}

	public class ControllerColliderHit {
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class CharacterController : Collider {
		/// <summary>
		/// The full motion is always applied, and each overlapped non-trigger collider is reported.
		/// Unity's controller stops at colliders instead.
		/// </summary>
		public void Move (Vector3 motion) {
			transform.position = transform.position + motion;
			foreach (var c in Engine.Colliders ())
				if (!c.isTrigger && Engine.Overlap (this, c))
					Engine.Send (gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = c });
		}
	}

	public class Animator : Behaviour {
		public string state;
		public Dictionary<string, float> floats = new Dictionary<string, float> ();
		public void Play (string stateName) { state = stateName; }
		public void SetFloat (string name, float value) { floats [name] = value; }
	}

	public class Animation : Behaviour {
		public string clip;
		public void Play (string animation) { clip = animation; }
	}

	public class Light : Behaviour {
		public float range = 10;
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
		public float length = 1;
	}

	public class AudioSource : Behaviour {
		float until;
		public bool isPlaying { get { return Time.unscaledTime < until; } }

		public void PlayOneShot (AudioClip clip) {
			until = Time.unscaledTime + clip.length;
			Engine.Record ("sound: " + clip.name);
		}
	}

	public static class Resources {
		// No assets: a blank placeholder clip of that name.
		public static Object Load (string path) { return new AudioClip { name = path }; }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// A 2D collider is a box of size around its position, in screen points.
	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2 (100, 100);
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D {
		/// <summary>
		/// The direction is ignored: this only tests whether the origin lies inside a box. Unity
		/// casts along the direction.
		/// </summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			var hits = Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Collider2D> ());
			return new RaycastHit2D { collider = hits.FirstOrDefault (c => c != null && c.enabled
				&& Math.Abs (origin.x - c.transform.position.x) <= c.size.x / 2 && Math.Abs (origin.y - c.transform.position.y) <= c.size.y / 2) };
		}
	}
}
