// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts and the
// host call. Engine, at the end, is the frame driver that Unity itself would be.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		// Delay is in game seconds; of several calls the one due first wins.
		public static void Destroy (GameObject obj, float t) {
			float due;
			if (!Engine.destroys.TryGetValue (obj, out due) || Engine.now + t < due)
				Engine.destroys [obj] = Engine.now + t;
		}

		// Puts a copy of original, with copies of its components, into the scene.
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject (original.name + "(Clone)");
			copy.tag = original.tag;
			copy.SetActive (original.activeSelf);
			foreach (var c in original.components.Where (c => !(c is Transform))) {
				var clone = (Component)c.MemberwiseClone ();
				clone.gameObject = copy;
				if (clone is MonoBehaviour)
					((MonoBehaviour)clone).started = false;
				copy.components.Add (clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		bool active = true;
		internal List<Component> components = new List<Component> ();

		// A new object goes into the loaded scene, as in Unity.
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public void SetActive (bool value) {
			active = value;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		// Calls the method on each script of this object, as a physics contact does.
		public void SendMessage (string methodName, object value) {
			foreach (var s in components.OfType<MonoBehaviour> ().ToArray ())
				Engine.Call (s, methodName, value);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		// Among the active objects.
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where (o => o.active && o.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Quaternion {
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public bool enabled = true;
		public Sprite sprite;
	}

	public class Collider2D : Behaviour {
	}

	public class CircleCollider2D : Collider2D {
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class AudioSource : Component {
		public void Play () {
			Console.WriteLine ("play " + gameObject.name);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Application {
		public static int loadedLevel;

		// The load happens at the end of the frame.
		public static void LoadLevel (int index) {
			Engine.next = index;
		}

		public static void Quit () {
			Console.WriteLine ("Quit");
			Engine.quit = true;
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL " + url);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		// Both ends can come out.
		public static float Range (float min, float max) {
			return min + (max - min) * random.Next (0, 16777217) / 16777216f;
		}

		// The upper end never comes out.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return Engine.keys.Contains (key);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// The engine's own part: the loaded scene's objects, the frames and the scene loads.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		// Builds the objects of a scene index; the host registers it.
		public static Action<int> loader;
		public static bool quit;
		internal static float now;
		internal static Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float> ();
		internal static List<KeyCode> keys = new List<KeyCode> ();
		static List<KeyCode> pressed = new List<KeyCode> ();
		internal static int next = -1;

		// The key counts as pressed for the next frame alone.
		public static void Press (KeyCode key) {
			pressed.Add (key);
		}

		public static void Load (int index) {
			objects.Clear ();
			destroys.Clear ();
			next = -1;
			Application.loadedLevel = index;
			Console.WriteLine ("load scene " + index);
			loader (index);
		}

		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			keys = pressed;
			pressed = new List<KeyCode> ();
			Each (s => {
				if (!s.started) {
					s.started = true;
					Call (s, "Start");
				}
			});
			Each (s => {
				if (s.started)
					Call (s, "Update");
			});
			keys.Clear ();
			foreach (var d in destroys.Where (d => d.Value <= now).ToList ()) {
				objects.Remove (d.Key);
				destroys.Remove (d.Key);
			}
			if (next >= 0)
				Load (next);
		}

		// Each enabled script of each active object, as it stands when its turn comes.
		static void Each (Action<MonoBehaviour> act) {
			foreach (var o in objects.ToArray ())
				foreach (var s in o.components.OfType<MonoBehaviour> ().ToArray ())
					if (o.activeSelf && s.enabled)
						act (s);
		}

		// Scripts' messages are private methods found by name; an exception is printed and the
		// frame goes on, as in Unity's console.
		public static void Call (MonoBehaviour s, string method, params object[] args) {
			var m = s.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try {
				m.Invoke (s, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}
	}
}
