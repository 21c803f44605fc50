// Stand-in for the Unity engine (UnityEngine): a plain stand-in, not the engine. It runs the
// scripts' callbacks, coroutines, scene loads and lookups as the engine's player does; nothing is
// rendered, no physics runs and no sound is mixed. Members marked "Host and tests only" are not
// engine API: the host in example/ and the tests drive the player through them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class HideInInspector : Attribute {}

	public class Object
	{
		internal bool destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// Game objects and components are only queued here and go at the frame's end; any other
		/// object, such as a texture or sprite, counts as destroyed at once, whereas Unity delays
		/// every destruction until after the current update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject || obj is Component) Engine.pendingDestroys.Add(obj);
			else if ((object)obj != null) obj.destroyed = true;
		}

		/// <summary>
		/// Any object is marked, a child too, while Unity keeps only root objects (or the root
		/// objects that components sit on) and ignores a child with a warning.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.ActiveObjects)
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>Copies the object with its children and components into the scene; references
		/// inside the copy that pointed into the original point into the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			var made = new List<GameObject>();
			GameObject copy = CopyTree(root, null, map, made);
			copy.name = root.name + "(Clone)";
			copy.transform.position = position;
			foreach (GameObject go in made)
				foreach (Component c in go.components)
					for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							object v = f.GetValue(c), mapped;
							if (v != null && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
							else if (v is Object[] arr)
							{
								var a = (Object[])arr.Clone();
								for (int i = 0; i < a.Length; i++)
									if (a[i] != null && map.TryGetValue(a[i], out mapped)) a[i] = (Object)mapped;
								f.SetValue(c, a);
							}
						}
			foreach (GameObject go in made) Engine.objects.Add(go);
			if (!Engine.building) Engine.Activate(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			var go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.active = src.active;
			map[src] = go;
			made.Add(go);
			foreach (Component c in src.components)
			{
				Component k = c is Transform ? go.transform : (Component)c.MemberwiseClone();
				k.gameObject = go;
				if (k is Behaviour b) { b.awoken = false; b.started = false; }
				if (k is MonoBehaviour mb) mb.coroutines = new List<Coroutine>();
				if (!(k is Transform)) go.components.Add(k);
				map[c] = k;
			}
			go.transform.local = src.transform.local;
			go.transform.parent = parent;
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, go.transform, map, made);
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept, prefab;
		public string tag { get; set; }
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) {}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			tag = "Untagged";
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene) Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			if (!value) Engine.Deactivate(this);
			active = value;
			if (value) Engine.Activate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building && !prefab && activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		/// <summary>
		/// Inactive objects, this one and its children alike, are searched too, depth first;
		/// Unity's call without includeInactive returns only components found on active game
		/// objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.children.Count; i++)
				found = transform.children[i].gameObject.GetComponentInChildren<T>();
			return found;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value == null ? 0 : 1);
				if (m == null) continue;
				received = true;
				Engine.Invoke(c, m, value == null ? null : new[] { value });
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return Engine.ActiveObjects.FirstOrDefault(go => go.name == name);
		}

		/// <summary>
		/// A tag that no active object has gives null; Unity throws for a tag that is not defined
		/// in its tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			return Engine.ActiveObjects.FirstOrDefault(go => go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.ActiveObjects.Where(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Transform : Component
	{
		internal Vector3 local;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// Only the parents' positions add up, so a child sits at its parent's position plus its
		/// local offset; rotation and scale are not kept, and a parent's rotation or scale never
		/// moves its children as it would in Unity.
		/// </summary>
		public Vector3 position
		{
			get { return _parent == null ? local : _parent.position + local; }
			set { local = _parent == null ? value : value - _parent.position; }
		}

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}
	}

	public class Behaviour : Component
	{
		internal bool awoken, started;
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (awoken && gameObject != null && gameObject.activeInHierarchy)
					Engine.Message(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal double resumeAt;
		internal int steppedFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public static void print(object message) { Debug.Log(message); }

		/// <summary>
		/// The routine starts even on an inactive object and runs at once to its first yield; Unity
		/// logs an error and does not start a coroutine whose game object is inactive.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			coroutines.Add(co);
			Engine.coroutines.Add(co);
			Engine.Step(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.done = true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame {}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public class Collider : Component {}

	public class Sprite : Object {}

	public class Texture : Object {}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		// Nothing is rendered here, so the screen has no pixels to read and none to upload.
		public void ReadPixels(Rect source, int destX, int destY) {}
		public void Apply() {}
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		// No sound is mixed: each clip played is printed, as the player would hear it.
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("[sound] " + (clip == null ? "none" : clip.name));
		}
	}

	public class Animator : Behaviour
	{
		// Host and tests only: the state playing and the parameters set.
		public string PlayingState;
		public Dictionary<string, float> Floats = new Dictionary<string, float>();

		public void Play(string stateName) { PlayingState = stateName; }
		public void SetFloat(string name, float value) { Floats[name] = value; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	/// <summary>
	/// Holds no values: identity is the empty struct, and nothing is ever rotated.
	/// </summary>
	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color magenta { get { return new Color(1, 0, 1, 1); } }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class GUI
	{
		// Nothing is rendered here.
		public static void DrawTexture(Rect position, Texture image) {}
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, while Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Each frame lasts Engine.FixedStep seconds times the time scale (0.1 at scale 1, 0 while
		/// paused), not a measured frame time as in Unity.
		/// </summary>
		public static float deltaTime { get { return Engine.FixedStep * timeScale; } }
	}

	public enum KeyCode { Return = 13, Space = 32, I = 105, M = 109 }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1280 by 720; in Unity these follow the real window or display.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + Text(message)); }
		static string Text(object o) { return o == null ? "Null" : Convert.ToString(o, CultureInfo.InvariantCulture); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		// Host and tests only: the values are kept in a file between launches, one a line.
		public static void Load(string path)
		{
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				string key = Uri.UnescapeDataString(p[1]), value = Uri.UnescapeDataString(p[2]);
				if (p[0] == "int") prefs[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (p[0] == "float") prefs[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else prefs[key] = value;
			}
		}

		public static void Save(string path)
		{
			File.WriteAllLines(path, prefs.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
				+ Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.sceneNames.IndexOf(Engine.scene); } }
		public static string loadedLevelName { get { return Engine.scene; } }

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index >= 0 && index < Engine.sceneNames.Count ? Engine.sceneNames[index] : "#" + index); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.RequestLoad(name, 1);
			return Engine.pendingLoadOperation;
		}
	}

	/// <summary>Host and tests only: the engine's player. It keeps the scene, plays frames and loads
	/// scenes from the builders that the host registers.</summary>
	public static class Engine
	{
		/// <summary>Seconds that one frame advances at time scale 1.</summary>
		public static float FixedStep = 0.1f;
		static int FrameCount;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroys = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<string> sceneNames = new List<string>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static HashSet<KeyCode> keysNextFrame = new HashSet<KeyCode>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string scene, pendingLoad;
		internal static AsyncOperation pendingLoadOperation;
		static int pendingLoadWait; // frame ends that pass before the pending load comes in
		internal static bool building;
		static double time;

		/// <summary>Registers a scene's builder, in the build settings' order.</summary>
		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			builders[name] = build;
		}

		/// <summary>The scene's objects, the inactive ones too.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

		public static IEnumerable<GameObject> ActiveObjects
		{
			get { return objects.Where(go => go.activeInHierarchy).ToList(); }
		}

		/// <summary>Takes the object and its children out of the scene: a prefab, for Instantiate.</summary>
		public static void Prefab(GameObject go)
		{
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
		}

		public static void PressKey(KeyCode key) { keysNextFrame.Add(key); }

		/// <summary>Loads a scene at once, as the player does at launch.</summary>
		public static void Load(string name)
		{
			RequestLoad(name);
			EndOfFrame();
		}

		/// <summary>Destroys every object, the kept ones too, and forgets the scene.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			pendingDestroys.Clear();
			coroutines.Clear();
			keysNextFrame.Clear();
			Input.down.Clear();
			pendingLoad = scene = null;
			Time.timeScale = 1;
		}

		public static void Frame()
		{
			FrameCount++;
			time += Time.deltaTime;
			Input.down = keysNextFrame;
			keysNextFrame = new HashSet<KeyCode>();
			foreach (Behaviour b in Behaviours())
				if (!b.started && Live(b)) { b.started = true; Message(b, "Start"); }
			// FixedUpdate runs exactly once each frame, before Update, even at time scale 0; Unity
			// runs it as many times as fixed steps fit into the frame, and not at all while time
			// is stopped.
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (Behaviour b in Behaviours())
					if (b.started && Live(b)) Message(b, message);
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.steppedFrame < FrameCount && !(co.waitFor is WaitForEndOfFrame)
					&& (co.waitFor == null || (co.waitFor is WaitForSeconds && time >= co.resumeAt - 1e-6)
						|| (co.waitFor is AsyncOperation && ((AsyncOperation)co.waitFor).isDone)))
					Step(co);
			// OnGUI is called once per frame here, while Unity may call it several times in one
			// frame, once for each GUI event.
			foreach (Behaviour b in Behaviours())
				if (b.started && Live(b)) Message(b, "OnGUI");
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.waitFor is WaitForEndOfFrame) Step(co);
			EndOfFrame();
		}

		static List<Behaviour> Behaviours()
		{
			return ActiveObjects.SelectMany(go => go.components.OfType<Behaviour>()).ToList();
		}

		static bool Live(Behaviour b)
		{
			return b.enabled && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy;
		}

		internal static void Step(Coroutine co)
		{
			co.steppedFrame = FrameCount;
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e)
			{
				co.done = true;
				Debug.LogError(e);
				return;
			}
			co.waitFor = co.routine.Current;
			if (co.waitFor is WaitForSeconds) co.resumeAt = time + ((WaitForSeconds)co.waitFor).seconds;
		}

		/// <summary>A load comes in at the next frame's end, an asynchronous one (wait 1) at the end
		/// after that, so that the scene that asked is played for one more frame.</summary>
		internal static void RequestLoad(string name, int wait = 0)
		{
			if (!builders.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLoad = name;
			pendingLoadWait = wait;
			pendingLoadOperation = new AsyncOperation();
		}

		static void EndOfFrame()
		{
			foreach (Object o in pendingDestroys.ToArray()) DestroyNow(o);
			pendingDestroys.Clear();
			coroutines.RemoveAll(co => co.done || co.owner.destroyed);
			if (pendingLoad == null || pendingLoadWait-- > 0) return;
			string name = pendingLoad;
			AsyncOperation op = pendingLoadOperation;
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (!Kept(go)) DestroyNow(go);
			coroutines.RemoveAll(co => co.owner.destroyed);
			scene = name;
			building = true;
			try { builders[name](); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept) Activate(go);
			op.isDone = true;
		}

		static bool Kept(GameObject go)
		{
			return go.kept || (go.transform.parent != null && Kept(go.transform.parent.gameObject));
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go == null)
			{
				var c = (Component)o;
				if (c is Behaviour b && b.awoken)
				{
					if (b.enabled && c.gameObject.activeInHierarchy) Message(b, "OnDisable");
					Message(b, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				Kill(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			if (go.activeInHierarchy) Deactivate(go);
			foreach (Behaviour b in go.components.OfType<Behaviour>())
				if (b.awoken) Message(b, "OnDestroy");
			foreach (Component c in go.components) Kill(c);
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb) foreach (Coroutine co in mb.coroutines) co.done = true;
		}

		/// <summary>Awake and OnEnable for the behaviours of an object that has become active.</summary>
		internal static void Activate(GameObject go)
		{
			if (go.prefab || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b)
				{
					if (!b.awoken) Wake(b);
					else if (b.enabled) Message(b, "OnEnable");
				}
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		internal static void Wake(Component c)
		{
			var b = c as Behaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Message(b, "Awake");
			if (b.enabled && !b.destroyed) Message(b, "OnEnable");
		}

		/// <summary>OnDisable for an object about to become inactive; its coroutines stop.</summary>
		internal static void Deactivate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
			{
				if (b.awoken && b.enabled) Message(b, "OnDisable");
				if (b is MonoBehaviour mb) foreach (Coroutine co in mb.coroutines) co.done = true;
			}
		}

		internal static void Message(Behaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m != null) Invoke(b, m, null);
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			return methods[key] = found;
		}

		/// <summary>Calls a script; an exception is logged as an error and the frame goes on.</summary>
		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return null;
		}
	}
}
