// Stand-in for the Unity engine, not the real thing: only the members that the game's scripts and
// the example host call. Objects live in one static world whose frames World.Run plays; there is no
// hierarchy, rendering, physics or sound (a sound or an opened address is written to the log).
using System.Collections;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : Attribute {}
	public class MultilineAttribute : Attribute {}

	public class Object { public string name; }
	public class Sprite : Object {}
	public class AudioClip : Object {}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		internal void Call (string method, params object[] args) =>
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);

		public void StartCoroutine (string methodName, object value = null) =>
			StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Invoke (this, value == null ? null : new[] { value }));

		// Runs the routine to its first yield at once, then on the frames after, until this object is
		// deactivated, which stops it as in Unity.
		public void StartCoroutine (IEnumerator routine) {
			int frame = -1, deactivated = gameObject.deactivated;
			float wake = 0;
			World.Add (() => {
				if (gameObject.deactivated != deactivated) return false;
				if (World.frame <= frame || Time.time < wake) return true;
				if (!routine.MoveNext ()) return false;
				frame = World.frame;
				wake = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
				return true;
			});
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new ();
		bool active = true;
		internal int deactivated;
		public readonly Transform transform;

		public GameObject (string name) {
			this.name = name;
			World.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public bool activeSelf => active;

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			if (active) Enable (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		public void SetActive (bool value) {
			if (active == value) return;
			active = value;
			if (!value) deactivated++;
			if (value) foreach (var c in components.ToArray ()) Enable (c);
		}

		static void Enable (Component c) {
			if (c is Animation a && a.playAutomatically) a.Play ();
			if (c is not MonoBehaviour b) return;
			if (!b.awoken) {
				b.awoken = true;
				b.Call ("Awake");
			}
			b.Call ("OnEnable");
		}
	}

	// Stand-in only: the host's frame loop. Nothing in the game calls it.
	public static class World {
		public static readonly List<GameObject> objects = new ();
		static readonly List<Func<bool>> updates = new ();
		internal static int frame;

		// Adds something to run each frame until it returns false; it runs once at once.
		internal static void Add (Func<bool> update) {
			if (update ()) updates.Add (update);
		}

		public static void Clear () {
			objects.Clear ();
			updates.Clear ();
			frame = 0;
			Time.time = 0;
		}

		// Plays the frames of this many seconds of game time, 60 a second.
		public static void Run (float seconds) {
			for (int end = frame + (int)MathF.Round (seconds * 60); frame < end;) {
				Time.time = ++frame / 60f;
				foreach (var o in objects.ToArray ())
					foreach (var b in o.GetComponents<MonoBehaviour> ())
						if (o.activeSelf && !b.started) {
							b.started = true;
							b.Call ("Start");
						}
				foreach (var u in updates.ToArray ())
					if (!u ()) updates.Remove (u);
			}
		}
	}

	public class WaitForEndOfFrame {}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public class Animation : Component {
		public float length;
		public bool playAutomatically = true;
		float end;

		public bool isPlaying => Time.time < end;
		public void Play () { end = Time.time + length; }
		public void Play (string clip) { Play (); }
	}

	public class SpriteRenderer : Component { public Sprite sprite; }

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) { Debug.Log ("sound: " + clip.name); }
	}

	public record struct Vector2 (float x, float y);

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 zero => default;
		public static implicit operator Vector3 (Vector2 v) => new (v.x, v.y, 0);
		public override string ToString () => $"({x}, {y}, {z})";
	}

	public record struct Color (float r, float g, float b, float a);

	public static class Random {
		static readonly System.Random random = new ();
		public static int Range (int min, int max) => max <= min ? min : random.Next (min, max);
	}

	// Kept in a small file (PLAYERPREFS, or playerprefs.txt in the working folder), one key=value a line.
	public static class PlayerPrefs {
		static string path => Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "playerprefs.txt";

		static Dictionary<string, int> Load () => File.Exists (path)
			? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
			: new ();

		public static int GetInt (string key, int defaultValue) => Load ().GetValueOrDefault (key, defaultValue);

		public static void SetInt (string key, int value) {
			var prefs = Load ();
			prefs[key] = value;
			File.WriteAllLines (path, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () { File.Delete (path); }
	}

	public static class Application {
		public static void OpenURL (string url) { Debug.Log ("open: " + url); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}
}
