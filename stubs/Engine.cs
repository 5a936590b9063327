// Stand-in for the Unity engine: the members that src/ calls, and what a host needs to build
// objects and run frames. No renderer and no sound device: text is its screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public override string ToString() { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color Lerp(Color x, Color y, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		public override string ToString() { return $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})"; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() { return $"[{x:0.#}, {y:0.#}, {width:0.#}, {height:0.#}]"; }
	}

	public class Object {
		public string name;

		public static void Destroy(Object obj) {
			// The cast means Destroy takes only a GameObject, and passing a component throws here,
			// whereas Unity destroys just that component. Removal waits for the end of the frame,
			// as in Unity.
			Engine.destroyed.Add((GameObject)obj);
		}

		/// <summary>
		/// The clone is named "<name>(Clone)", keeps the tag and copies of the components' fields,
		/// and wakes at once; it starts before its first Update.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.components.Clear();
			foreach (Component c in source.components) {
				clone.components.Add(c.CloneFor(clone));
			}
			clone.transform = clone.GetComponent<Transform>();
			clone.transform.position = position;
			Engine.Send(clone, "Awake");
			return clone;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		/// <summary>A new object joins the scene that is being built or played.</summary>
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>Deactivating an object stops its behaviours' coroutines.</summary>
		public void SetActive(bool value) {
			activeSelf = value;
			// No OnDisable or OnEnable is sent, unlike Unity.
			if (!value) {
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>()) {
					b.routines.Clear();
				}
			}
		}

		public T GetComponent<T>() where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) {
			return Engine.Active().FirstOrDefault(g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.Active().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component CloneFor(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	/// <summary>A box of the given size around its object's position.</summary>
	public class Collider : Component {
		/// <summary>
		/// Every pair of colliders here acts as a trigger. Unity calls OnTriggerEnter only when one
		/// of the pair is marked as a trigger and one has a Rigidbody.
		/// </summary>
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider o) {
			Vector3 a = transform.position, b = o.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x
				&& Math.Abs(a.y - b.y) * 2 < size.y + o.size.y
				&& Math.Abs(a.z - b.z) * 2 < size.z + o.size.z;
		}
	}

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class AudioSource : Component {
		/// <summary>
		/// Nothing is played and the volume is ignored; the method only prints the clip's name.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volume) {
			Console.WriteLine("[sound] " + clip.name);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<Coroutine> routines = new List<Coroutine>();

		/// <summary>Runs the iterator at once up to its first yield.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine };
			if (c.Step()) {
				routines.Add(c);
			}
			return c;
		}

		/// <summary>Stops only the coroutines of the method of that name.</summary>
		public void StopCoroutine(string methodName) {
			routines.RemoveAll(c => c.Method == methodName);
		}

		internal override Component CloneFor(GameObject owner) {
			MonoBehaviour b = (MonoBehaviour)base.CloneFor(owner);
			b.started = false;
			b.routines = new List<Coroutine>();
			return b;
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal float resumeAt;

		// The compiler names an iterator's class "<Method>d__N".
		internal string Method { get { string n = routine.GetType().Name; return n.Substring(1, n.IndexOf('>') - 1); } }

		internal bool Step() {
			if (!routine.MoveNext()) {
				return false;
			}
			// A yield of null, or of anything other than WaitForSeconds, makes the coroutine due
			// at once. A coroutine started in Start or Update is therefore stepped again in that
			// same frame's coroutine pass, where Unity waits for the next frame.
			resumeAt = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}
	}

	/// <summary>Waits scaled game time, so a timeScale of 0 holds it.</summary>
	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Texture : Object {
		public Texture(string name) { this.name = name; }
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class GUIStyle {
		public int fontSize;
	}

	public enum EventType { Repaint }

	/// <summary>The GUI event being handled: OnGUI runs once a frame here, for the repaint.</summary>
	public class Event {
		public static Event current = new Event();
		/// <summary>
		/// OnGUI runs once a frame with Repaint only, whereas Unity calls it several times a frame,
		/// for layout and input events too.
		/// </summary>
		public EventType type = EventType.Repaint;
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public enum TouchPhase { Began }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>What the host handed in for this one frame.</summary>
	public static class Input {
		internal static List<string> keys = new List<string>();
		internal static Vector2? click;
		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static bool GetKeyDown(string key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && click != null; }
	}

	/// <summary>Records what each frame draws; a button is pressed by that frame's click inside it.</summary>
	public static class GUI {
		public record Drawing(string Kind, Rect Rect, string What) {
			public override string ToString() { return $"{Kind} {Rect} {What}"; }
		}

		public static List<Drawing> drawn = new List<Drawing>();

		public static void Label(Rect r, string text, GUIStyle style) { drawn.Add(new Drawing("Label", r, text)); }
		public static void Label(Rect r, Texture image) { drawn.Add(new Drawing("Label", r, image.name)); }
		public static void DrawTexture(Rect r, Texture image) { drawn.Add(new Drawing("Texture", r, image.name)); }
		public static string TextField(Rect r, string text, GUIStyle style) { drawn.Add(new Drawing("TextField", r, text)); return text; }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Button(r, image.name); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, text); }

		static bool Button(Rect r, string what) {
			drawn.Add(new Drawing("Button", r, what));
			Vector2? c = Input.click;
			// A click inside the rectangle in the same frame counts as a press, whereas Unity's
			// Button reports it when the mouse is released over it.
			return c != null && c.Value.x >= r.x && c.Value.x <= r.x + r.width && c.Value.y >= r.y && c.Value.y <= r.y + r.height;
		}
	}

	public static class Application {
		public static void LoadLevel(string name) { Engine.level = name; }
		public static void Quit() { Engine.quit = true; }
	}

	/// <summary>A key=value text file in the working directory, read on each get, written on each set.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, string> Read() {
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static int GetInt(string key) {
			return Read().TryGetValue(key, out string v) ? int.Parse(v) : 0;
		}

		public static void SetInt(string key, int value) {
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString();
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// The host's side: scenes registered by name, the scene's objects, and the frame loop at 60
	/// frames a second (Start, triggers, Update, coroutines, OnGUI, then destroys and a level load).
	/// </summary>
	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static string level;
		static List<string> nextKeys = new List<string>();
		static Vector2? nextClick;
		static List<Touch> nextTouches = new List<Touch>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Reset() {
			scenes.Clear();
			quit = false;
			level = null;
			nextKeys.Clear();
			nextClick = null;
			nextTouches.Clear();
			Time.timeScale = 1;
			Time.time = 0;
			Screen.width = 1280;
			Screen.height = 720;
			GUI.drawn.Clear();
		}

		/// <summary>Takes an object out of the scene, to be handed to Instantiate.</summary>
		public static GameObject Prefab(GameObject obj) {
			objects.Remove(obj);
			return obj;
		}

		/// <summary>Builds the scene, then wakes every active behaviour of it.</summary>
		public static void LoadScene(string name) {
			objects.Clear();
			touching.Clear();
			scenes[name]();
			foreach (GameObject g in Active()) {
				Send(g, "Awake");
			}
		}

		public static void Key(string key) { nextKeys.Add(key); }
		public static void Click(float x, float y) { nextClick = new Vector2(x, y); }

		/// <summary>Takes a point from the top-left; touches count from the bottom-left.</summary>
		public static void Touch(float x, float y) {
			nextTouches.Add(new Touch { position = new Vector2(x, Screen.height - y), phase = TouchPhase.Began });
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds * 60); i > 0 && !quit; i--) {
				Frame();
			}
		}

		public static void Frame() {
			// deltaTime is fixed at timeScale sixtieths of a second, whereas Unity measures the
			// real frame time.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Input.keys = nextKeys;
			Input.click = nextClick;
			Input.touches = nextTouches.ToArray();
			nextKeys = new List<string>();
			nextClick = null;
			nextTouches.Clear();

			foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			Triggers();
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.enabled && b.started && b.gameObject.activeSelf) {
					Call(b, "Update");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				foreach (Coroutine c in b.routines.ToList()) {
					if (b.gameObject.activeSelf && b.routines.Contains(c) && Time.time >= c.resumeAt - 0.0001f && !c.Step()) {
						b.routines.Remove(c);
					}
				}
			}
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.enabled && b.gameObject.activeSelf) {
					Call(b, "OnGUI");
				}
			}

			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			if (level != null) {
				string name = level;
				level = null;
				LoadScene(name);
			}
		}

		/// <summary>OnTriggerEnter goes to both objects when their colliders start to overlap.</summary>
		static void Triggers() {
			List<Collider> colliders = Active().Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if (colliders[i].Overlaps(colliders[j])) {
						now.Add((colliders[i], colliders[j]));
					}
				}
			}
			foreach ((Collider a, Collider b) in now.Except(touching)) {
				if (a.gameObject.activeSelf && b.gameObject.activeSelf) {
					Send(a.gameObject, "OnTriggerEnter", b);
					Send(b.gameObject, "OnTriggerEnter", a);
				}
			}
			touching = now;
		}

		internal static IEnumerable<GameObject> Active() {
			return objects.Where(g => g.activeSelf).ToList();
		}

		static List<MonoBehaviour> Behaviours() {
			return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void Send(GameObject g, string message, params object[] args) {
			if (g.activeSelf) {
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
					Call(b, message, args);
				}
			}
		}

		/// <summary>Messages are found by name, private ones too; an exception is logged, as Unity does.</summary>
		static void Call(MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException);
			}
		}
	}
}
