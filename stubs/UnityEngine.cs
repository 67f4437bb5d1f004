// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the
// scripts in src/ call, written from those calls, plus Engine.Frame, which runs one frame for the
// player and the tests. Sounds, URLs and Quit print a line each, as there is no speaker or browser.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	/// <summary>
	/// Imitates the Unity engine members the game scripts call, with all live objects and
	/// coroutines held in static lists of SceneManager. Engine.Frame drives each frame: it advances
	/// Time and Input, calls Start once and then Update on the scripts of active objects, steps due
	/// coroutines, and only then builds any scene asked for by LoadScene. The bool conversion tests
	/// only for null, unlike Unity, where a destroyed object also reads false.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }
		public static implicit operator bool (Object o) { return o != null; }
	}

	public class GameObject : Object {
		public bool activeSelf = true;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			SceneManager.objects.Add (this);
		}
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Deactivating an object calls no OnDisable on its scripts in this stub, unlike Unity,
		/// which calls it on each script whose object leaves the active hierarchy.
		/// </summary>
		public void SetActive (bool value) { Set (value, false); }
		public void SetActiveRecursively (bool value) { Set (value, true); }

		// Awake once when first active in the hierarchy, then OnEnable each time it becomes active.
		void Set (bool value, bool deep) {
			var below = SceneManager.objects.FindAll (g => g.IsIn (this));
			var was = below.FindAll (g => g.activeInHierarchy);
			foreach (var g in deep ? below : new List<GameObject> { this }) {
				g.activeSelf = value;
			}
			if (SceneManager.building) return;
			foreach (var g in below) {
				if (!was.Contains (g) && g.activeInHierarchy) g.Wake ();
			}
		}
		bool IsIn (GameObject top) {
			return this == top || transform.parent != null && transform.parent.gameObject.IsIn (top);
		}
		internal void Wake () {
			foreach (var b in GetComponents<MonoBehaviour> ()) {
				if (!b.awake) {
					b.awake = true;
					b.Call ("Awake");
				}
				b.Call ("OnEnable");
			}
		}
		public static GameObject Find (string name) {
			return SceneManager.objects.Find (g => g.name == name && g.activeInHierarchy);
		}
		public T GetComponent<T> () where T : Component { return (T)components.Find (c => c is T); }
		public T[] GetComponents<T> () where T : Component { return components.FindAll (c => c is T).ConvertAll (c => (T)c).ToArray (); }
		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		// Calls the method on every script of this object, with value converted to its parameter type.
		public void SendMessage (string method, object value = null) {
			bool found = false;
			foreach (var b in GetComponents<MonoBehaviour> ()) found |= b.Call (method, value);
			if (!found) Debug.LogError ("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;

		public Coroutine StartCoroutine (IEnumerator routine) {
			var c = new Coroutine (routine);
			SceneManager.routines.Add (c);
			c.Next ();
			return c;
		}
		// Unity calls the scripts' messages by name, private ones too; an exception is logged and the frame goes on.
		internal bool Call (string method, object value = null) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			var p = m.GetParameters ();
			var args = p.Length == 0 ? null : new[] { Convert.ChangeType (value, p [0].ParameterType, CultureInfo.InvariantCulture) };
			Engine.Guard (() => m.Invoke (this, args));
			return true;
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// WaitForSeconds resumes after that much scaled time; any other yield on the next frame.
	public class Coroutine {
		readonly IEnumerator routine;
		double at;
		int frame;

		internal Coroutine (IEnumerator routine) { this.routine = routine; }
		internal void Next () {
			bool more = false;
			Engine.Guard (() => more = routine.MoveNext ());
			if (!more) {
				SceneManager.routines.Remove (this);
				return;
			}
			var wait = routine.Current as WaitForSeconds;
			at = Time.now + (wait == null ? 0 : wait.seconds);
			frame = Time.frameCount;
		}
		internal void Step () {
			if (Time.frameCount > frame && Time.now >= at - 1e-4) Next ();
		}
	}

	public static class Engine {
		// One frame: Start where due, Update, coroutines, then a pending load.
		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			Time.frameCount++;
			Input.NextFrame ();
			foreach (var b in Running ()) {
				if (!b.started) {
					b.started = true;
					b.Call ("Start");
				}
			}
			foreach (var b in Running ()) b.Call ("Update");
			foreach (var c in SceneManager.routines.ToArray ()) c.Step ();
			SceneManager.LoadPending ();
		}
		static List<MonoBehaviour> Running () {
			var all = new List<MonoBehaviour> ();
			foreach (var g in SceneManager.objects.ToArray ()) {
				if (g.activeInHierarchy) all.AddRange (g.GetComponents<MonoBehaviour> ());
			}
			return all;
		}
		internal static void Guard (Action action) {
			try {
				action ();
			} catch (Exception e) {
				if (e is TargetInvocationException) e = e.InnerException;
				Debug.LogError (e.GetType ().Name + ": " + e.Message);
			}
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		public static int frameCount;
		internal static double now;
	}

	public enum KeyCode { Escape }

	public static class Input {
		static KeyCode? pressed, down;
		public static void Press (KeyCode key) { pressed = key; }
		internal static void NextFrame () {
			down = pressed;
			pressed = null;
		}
		public static bool GetKeyDown (KeyCode key) { return down == key; }
	}

	// Kept in memory; a missing key, or one saved as another type, reads 0, 0f or "".
	public static class PlayerPrefs {
		public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object> (StringComparer.Ordinal);
		public static int GetInt (string key) { return saved.TryGetValue (key, out var v) && v is int i ? i : 0; }
		public static float GetFloat (string key) { return saved.TryGetValue (key, out var v) && v is float f ? f : 0f; }
		public static string GetString (string key) { return saved.TryGetValue (key, out var v) && v is string s ? s : ""; }
		public static void SetInt (string key, int value) { saved [key] = value; }
		public static void SetFloat (string key, float value) { saved [key] = value; }
		public static void SetString (string key, string value) { saved [key] = value; }
		public static void DeleteAll () { saved.Clear (); }
	}

	public static class Application {
		public static event Action quitting;
		public static int loadedLevel { get { return SceneManager.loaded; } }
		public static string loadedLevelName { get { return SceneManager.buildList [SceneManager.loaded]; } }
		public static void LoadLevel (int index) { SceneManager.LoadScene (index); }
		public static void LoadLevel (string name) { SceneManager.LoadScene (name); }
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
		public static void Quit () {
			Console.WriteLine ("Quit");
			quitting?.Invoke ();
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public static class Mathf {
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public void Play () { Console.WriteLine ("Play " + name); }
		public void Stop () { Console.WriteLine ("Stop " + name); }
		public void PlayOneShot (AudioClip clip) { Console.WriteLine ("PlayOneShot " + name + " " + clip.name); }
	}
}

namespace UnityEngine.SceneManagement {
	// Loads a scene of the build list at the end of the frame; build makes its objects.
	public static class SceneManager {
		public static string[] buildList = { };
		public static Action<int> build;
		public static int loaded = -1;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		internal static bool building;
		static int pending = -1;

		public static void LoadScene (string name) {
			if (Array.IndexOf (buildList, name) < 0) Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			else pending = Array.IndexOf (buildList, name);
		}
		public static void LoadScene (int index) { LoadScene (index >= 0 && index < buildList.Length ? buildList [index] : index.ToString ()); }

		// A scene is built with all fields wired first, then its active objects get Awake and OnEnable.
		public static void LoadPending () {
			if (pending < 0) return;
			loaded = pending;
			pending = -1;
			objects.Clear ();
			routines.Clear ();
			building = true;
			build (loaded);
			building = false;
			foreach (var g in objects.ToArray ()) {
				if (g.activeInHierarchy) g.Wake ();
			}
		}
	}
}
