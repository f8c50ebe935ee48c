// Stand-in for the Unity engine (UnityEngine), which is not rebuilt: only the members that src/ and
// host/ call, and Engine, this stand-in's own frame driver that the host runs in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Copies the whole hierarchy with its components and points references inside it at the copy.
		public static Object Instantiate(Object original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied here; a component argument fails the cast, whereas
			// Unity also clones a component's whole object and returns the copied component.
			GameObject copy = ((GameObject)original).Clone(map);
			foreach (Component c in map.Values.OfType<Component>())
				c.Remap(map);
			copy.Wake();
			return copy;
		}

		/// <summary>
		/// Destruction takes effect at once, and only a GameObject is accepted; Unity delays it
		/// until after the current Update loop and also destroys single components.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = (GameObject)obj;
			foreach (Transform child in go.transform.children.ToList())
				Destroy(child.gameObject);
			go.transform.parent = null;
			GameObject.all.Remove(go);
			go.components.ForEach(c => c.destroyed = true);
			go.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).keep = true; }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public void SetActive(bool value)
		{
			// Only Awake is sent; unlike Unity, the stub calls no OnEnable or OnDisable on a
			// change.
			active = value;
			Wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			Wake();
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			// Inactive children are searched too, whereas Unity's call without includeInactive
			// skips them.
			return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => !ReferenceEquals(c, null));
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A missing method is passed over silently; Unity logs an error when no receiver
			// answers.
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
				m.Message(methodName, value);
		}

		// Awake runs once, when a behaviour's object is first active in hierarchy.
		internal void Wake()
		{
			if (!activeInHierarchy)
				return;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
			{
				m.awoken = true;
				m.Message("Awake", null);
			}
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Wake();
		}

		internal GameObject Clone(Dictionary<Object, Object> map)
		{
			// Every copied object, children included, gets the "(Clone)" suffix; Unity adds it
			// only to the root.
			GameObject copy = new GameObject(name + "(Clone)") { active = active };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Where(c => c != transform))
			{
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in transform.children)
				child.gameObject.Clone(map).transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component Copy()
		{
			Component k = (Component)MemberwiseClone();
			MonoBehaviour m = k as MonoBehaviour;
			if (!ReferenceEquals(m, null))
				m.awoken = m.started = false;
			return k;
		}

		internal void Remap(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					Object o = v as Object, n;
					if (!ReferenceEquals(o, null) && map.TryGetValue(o, out n))
						f.SetValue(this, n);
					Object[] a = v as Object[];
					if (a == null)
						continue;
					a = (Object[])a.Clone();
					for (int i = 0; i < a.Length; i++)
						if (!ReferenceEquals(a[i], null) && map.TryGetValue(a[i], out n))
							a[i] = n;
					f.SetValue(this, a);
				}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (!ReferenceEquals(parentTransform, null))
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (!ReferenceEquals(value, null))
					value.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		// Calls a message, public or not; an exception is printed and the caller goes on, as in Unity.
		internal void Message(string methodName, object value)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}

		public void StartCoroutine(IEnumerator routine)
		{
			// The whole routine runs to its end within this call, and its yields wait for nothing;
			// Unity resumes a coroutine on later frames.
			while (routine.MoveNext())
			{
			}
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Camera : Component { public float depth; }
	public class AudioClip : Object { }
	public class Texture2D : Object { }
	public class TextAsset : Object { public string text; }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() { Console.WriteLine("AudioSource plays " + clip.name); }
		public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("AudioSource plays once " + oneShot.name); }
	}

	public static class Resources
	{
		// Reads Resources/<path>.* under the program's base folder.
		public static T Load<T>(string path) where T : Object, new()
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			if (file == null)
				return null;
			T asset = new T { name = Path.GetFileName(path) };
			TextAsset text = asset as TextAsset;
			if (text != null)
				text.text = File.ReadAllText(file);
			return asset;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Prefs[key]) : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Prefs[key] : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value.ToString(); }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		/// <summary>
		/// Prefs reach the file only here; Unity also writes them when the application quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 acceleration;
		public static bool GetKeyUp(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Debug
	{
		public static bool isDebugBuild;
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class SystemInfo
	{
		// Stable for the machine: a hash of its name.
		public static string deviceUniqueIdentifier { get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLower(); } }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int targetFrameRate;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath { get { return Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "data"); } }

		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.quitRequested = true;
		}
	}

	public static class Screen { public static int sleepTimeout; }
	public static class SleepTimeout { public const int NeverSleep = -1; }
	public class WaitForEndOfFrame { }

	// The Android side is a host here: objects record the calls made on them; startActivity prints the intent.
	public class AndroidJavaObject
	{
		string className;
		List<string> calls = new List<string>();

		public AndroidJavaObject(string className) { this.className = className; }

		// Java's builder methods (setAction, putExtra, ...) return the object itself.
		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args)
		{
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "startActivity")
				Console.WriteLine("startActivity " + args[0]);
		}

		public T GetStatic<T>(string fieldName)
		{
			string field = className + "." + fieldName;
			return (T)(typeof(T) == typeof(string) ? field : (object)new AndroidJavaObject(field));
		}

		public override string ToString() { return className + " " + string.Join(" ", calls); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	// Not Unity API: the stand-in's frame driver, run by the host in the engine's place.
	public static class Engine
	{
		const float step = 1f / 30;
		public static Action<string> sceneBuilder;
		public static bool quitRequested;
		internal static string levelToLoad;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static void PressKey(KeyCode key) { keys.Add(key); }

		// Runs one frame; then loads the level asked for, if any, and says so.
		public static bool Frame()
		{
			Time.deltaTime = step * Time.timeScale;
			Each("Start");
			Each("Update");
			Each("LateUpdate");
			keys.Clear();
			if (levelToLoad == null)
				return false;
			string level = levelToLoad;
			levelToLoad = null;
			foreach (GameObject go in GameObject.all.Where(g => !g.keep && ReferenceEquals(g.transform.parent, null)).ToList())
				Object.Destroy(go);
			sceneBuilder(level);
			return true;
		}

		// Start runs once, before a behaviour's first Update.
		static void Each(string message)
		{
			foreach (MonoBehaviour m in GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
			{
				if (!m.gameObject.activeInHierarchy || m.destroyed || m.started != (message != "Start"))
					continue;
				m.started = true;
				m.Message(message, null);
			}
		}
	}
}
