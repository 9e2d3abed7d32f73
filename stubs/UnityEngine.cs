// A plain stand-in for the Unity engine, which can't be had here: the members the scripts call, a
// static world of GameObjects with Unity's lifecycle and coroutines, and Engine.Frame for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal virtual bool destroyed => false;

		/// <summary>
		/// A destroyed object equals null, as in Unity.
		/// </summary>
		public static bool operator == (Object a, Object b) {
			return (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return this == other as Object;
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		/// <summary>
		/// Deactivates the object and removes it with its children.
		/// </summary>
		public static void Destroy (GameObject obj) {
			obj.SetActive (false);
			obj.dead = true;
			obj.parent?.children.Remove (obj);
		}

		public static T FindObjectOfType<T> () where T : Object {
			foreach (MonoBehaviour behaviour in MonoBehaviour.all) {
				if (behaviour is T found && behaviour.gameObject.activeInHierarchy) {
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Nothing to do: the one scene is never unloaded.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
		}
	}

	public class GameObject : Object {
		public string name;
		public GameObject parent;
		public List<GameObject> children = new List<GameObject> ();
		public bool activeSelf { get; private set; } = true;
		internal bool dead;

		public GameObject (string name, GameObject parent = null) {
			this.name = name;
			this.parent = parent;
			parent?.children.Add (this);
		}

		internal override bool destroyed => dead || parent is not null && parent.destroyed;

		public bool activeInHierarchy => activeSelf && !dead && (parent is null || parent.activeInHierarchy);

		public T AddComponent<T> () where T : MonoBehaviour, new() {
			T component = new T { gameObject = this };
			MonoBehaviour.all.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : MonoBehaviour {
			return MonoBehaviour.all.OfType<T> ().FirstOrDefault (c => ReferenceEquals (c.gameObject, this));
		}

		public void SetActive (bool value) {
			activeSelf = value;
			foreach (MonoBehaviour behaviour in MonoBehaviour.all.ToArray ()) {
				if (behaviour.gameObject.IsUnder (this)) {
					behaviour.Refresh ();
				}
			}
		}

		bool IsUnder (GameObject ancestor) {
			return ReferenceEquals (this, ancestor) || parent is not null && parent.IsUnder (ancestor);
		}
	}

	public class MonoBehaviour : Object {
		internal static List<MonoBehaviour> all = new List<MonoBehaviour> ();

		public GameObject gameObject { get; internal set; }
		internal bool live;
		bool awoken, started;
		List<IEnumerator> routines = new List<IEnumerator> ();

		internal override bool destroyed => gameObject.destroyed;

		public void StartCoroutine (IEnumerator routine) {
			routines.Add (routine);
			Step (routine);
		}

		void Step (IEnumerator routine) {
			if (!routine.MoveNext ()) {
				routines.Remove (routine);
			}
		}

		void Call (string message) {
			GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}

		/// <summary>
		/// Awake and OnEnable the first time the object is live, OnEnable or OnDisable whenever that changes.
		/// </summary>
		internal void Refresh () {
			bool active = gameObject.activeInHierarchy;
			if (active && !live) {
				if (!awoken) {
					awoken = true;
					Call ("Awake");
					if (!gameObject.activeInHierarchy) {
						return;
					}
				}
				live = true;
				Call ("OnEnable");
			} else if (!active && live) {
				live = false;
				routines.Clear ();
				Call ("OnDisable");
			}
		}

		internal void Frame () {
			if (live && !started) {
				started = true;
				Call ("Start");
			}
			if (live) {
				Call ("Update");
			}
			foreach (IEnumerator routine in routines.ToArray ()) {
				if (live && (!(routine.Current is WaitForSeconds wait) || Time.time >= wait.until)) {
					Step (routine);
				}
			}
		}
	}

	/// <summary>
	/// What the host calls: one frame of the world.
	/// </summary>
	public static class Engine {
		public static void Frame (float seconds) {
			Time.time += seconds;
			MonoBehaviour[] behaviours = MonoBehaviour.all.ToArray ();
			foreach (MonoBehaviour behaviour in behaviours) {
				behaviour.Refresh ();
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				behaviour.Frame ();
			}
			Input.key = null;
			Input.touchCount = 0;
		}
	}

	public struct Color {
		public float a;
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}
	}

	public static class Time {
		public static float time;
	}

	public class WaitForSeconds {
		internal float until;

		public WaitForSeconds (float seconds) {
			until = Time.time + seconds;
		}
	}

	/// <summary>
	/// The key and touch count that the host sets hold for one frame.
	/// </summary>
	public static class Input {
		public static string key;
		public static int touchCount;

		public static bool GetKeyDown (string name) {
			return name == key;
		}
	}

	/// <summary>
	/// Keeps its values in a plain file in the working folder, so that they outlive the run.
	/// </summary>
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Load () {
			return File.Exists (path) ? File.ReadAllLines (path).Select (line => line.Split ('=')).ToDictionary (pair => pair[0], pair => int.Parse (pair[1])) : new Dictionary<string, int> ();
		}

		public static int GetInt (string key, int defaultValue) {
			return Load ().TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			Dictionary<string, int> values = Load ();
			values[key] = value;
			File.WriteAllLines (path, values.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	/// <summary>
	/// No store app is here: the URL is printed.
	/// </summary>
	public static class Application {
		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL " + url);
		}
	}
}
