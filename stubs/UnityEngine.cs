// Stand-in for the Unity engine: messages called by name, frames run by the host through
// EngineHost; nothing is drawn and there is no physics engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Marks the object itself, and a marked child stays even under an unmarked parent; Unity
		/// applies DontDestroyOnLoad only to root objects.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

		// The copy's references to its own parts point at the copies.
		public static GameObject Instantiate(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = original.Copy(null, map);
			copy.name += "(Clone)";
			foreach (Object o in map.Values) {
				if (o is Transform) { continue; }
				for (Type t = o.GetType(); t != typeof(object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(EngineHost.declared)) {
						object v = f.GetValue(o);
						if (v is Object r && map.TryGetValue(r, out Object to)) { f.SetValue(o, to); }
					}
				}
			}
			GameObject.Wake(copy.Collect(new List<Component>()));
			return copy;
		}

		internal Object Clone() => (Object)MemberwiseClone();
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool Kept => kept || transform.parent != null && transform.parent.gameObject.Kept;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		/// <summary>
		/// Deactivating sends no OnDisable, unlike Unity; activation wakes only components not yet
		/// awoken, then sends OnEnable to the enabled ones.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) { Wake(Collect(new List<Component>())); }
		}

		internal static void Wake(List<Component> list)
		{
			foreach (Component c in list) { if (!c.awoken) { c.awoken = true; EngineHost.Send(c, "Awake"); } }
			foreach (Component c in list) { if (c is Behaviour b && b.enabled) { EngineHost.Send(c, "OnEnable"); } }
		}

		internal List<Component> Collect(List<Component> list)
		{
			if (activeSelf) {
				list.AddRange(components);
				foreach (Transform t in transform.children) { t.gameObject.Collect(list); }
			}
			return list;
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(name) { activeSelf = activeSelf };
			map[this] = go;
			map[transform] = go.transform;
			go.transform.SetParent(parent);
			go.transform.localPosition = transform.localPosition;
			go.transform.localEulerAngles = transform.localEulerAngles;
			go.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) { continue; }
				Component k = (Component)c.Clone();
				k.gameObject = go;
				k.awoken = k.started = false;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform t in transform.children.ToArray()) { t.gameObject.Copy(go.transform, map); }
			return go;
		}

		/// <summary>
		/// Sends no OnDisable or OnDestroy, which Unity calls on objects destroyed by a level load.
		/// </summary>
		internal void Destroy()
		{
			destroyed = true;
			foreach (Component c in components) { c.destroyed = true; }
			all.Remove(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) { Wake(new List<Component> { c }); }
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) { if (c is T t) { return t; } }
			return default(T);
		}

		public T[] GetComponents<T>() => components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();

		/// <summary>
		/// A method that no component has is skipped silently, while Unity's default logs a missing
		/// receiver as an error; unlike Unity, text is converted to the parameter's type.
		/// </summary>
		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in components.ToArray()) { EngineHost.Send(c, method, value); }
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string method, float time) => EngineHost.invokes.Add((this, method, Time.time + time));
		public void CancelInvoke(string method) => EngineHost.invokes.RemoveAll(i => i.target == this && i.method == method);
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;
		/// <summary>
		/// Adds parent offsets only, ignoring parent rotation and scale, which Unity's world
		/// position includes.
		/// </summary>
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public Vector3 forward {
			get {
				double y = localEulerAngles.y * Math.PI / 180;
				return new Vector3((float)Math.Sin(y), 0, (float)Math.Cos(y));
			}
		}

		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// Keeps the local position, whereas Unity's SetParent keeps the world position by default.
		/// </summary>
		public void SetParent(Transform value)
		{
			parent?.children.Remove(this);
			parent = value;
			value?.children.Add(this);
		}

		// Turns about y only, relative to the parent's y.
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			float y = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI) - (parent == null ? 0 : parent.localEulerAngles.y);
			localEulerAngles = new Vector3(0, (y % 360 + 360) % 360, 0);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class SpriteRenderer : Component
	{
		public Color color;
	}

	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(), one = new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b) => (this.r, this.g, this.b, a) = (r, g, b, 1);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static int Max(int a, int b) => Math.Max(a, b);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Time
	{
		public static float deltaTime, time, timeSinceLevelLoad, timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// An axis that is not set reads 0 here; Unity throws for an axis not set up in its input
		/// manager.
		/// </summary>
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public static class QualitySettings
	{
		static int level = 1;

		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index) => level = index;
	}

	// Kept in a file in the working folder, so that progress lasts between runs.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.json";
		static Dictionary<string, string> prefs;
		static Dictionary<string, string> Prefs => prefs ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue = "") => Prefs.GetValueOrDefault(key, defaultValue);

		/// <summary>
		/// Writes the file on every set, whereas Unity writes preferences to disk later, such as on
		/// quit.
		/// </summary>
		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			File.WriteAllText(file, JsonSerializer.Serialize(prefs));
		}

		public static int GetInt(string key, int defaultValue = 0) => int.Parse(GetString(key, defaultValue.ToString()));
		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		public static void DeleteAll()
		{
			prefs = new Dictionary<string, string>();
			File.Delete(file);
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// System.Text.Json writes public fields, public properties and bare arrays; Unity's
		/// JsonUtility skips properties and gives "{}" for an array.
		/// </summary>
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}

	public static class Application
	{
		public static int loadedLevel;
		// Set by the host.
		public static string[] levels = new string[0];
		public static Action<string> buildScene;

		public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(levels, name));

		public static void LoadLevel(int index)
		{
			string scene = levels[index];
			foreach (GameObject go in GameObject.all.ToArray()) { if (!go.Kept) { go.Destroy(); } }
			loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			buildScene(scene);
		}
	}

	public static class EngineHost
	{
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		public static IReadOnlyList<GameObject> objects => GameObject.all;

		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray()) { go.Destroy(); }
			invokes.Clear();
			Input.axes.Clear();
			QualitySettings.SetQualityLevel(1);
			Time.time = Time.timeSinceLevelLoad = 0;
			Time.timeScale = 1;
		}

		public static void Frame(float step)
		{
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject go in GameObject.all.ToArray()) { live.AddRange(go.GetComponents<MonoBehaviour>()); }
			foreach (Behaviour b in live) { if (!b.started && Runs(b)) { b.started = true; Send(b, "Start"); } }
			// Runs one FixedUpdate per frame with the frame's deltaTime, unlike Unity, which runs
			// it on a fixed timestep, zero or more times a frame.
			if (Time.timeScale != 0) { Call(live, "FixedUpdate"); }
			Call(live, "Update");
			foreach (var i in invokes.ToArray()) { if (i.time <= Time.time && Runs(i.target) && invokes.Remove(i)) { Send(i.target, i.method); } }
			Call(live, "LateUpdate");
		}

		static bool Runs(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void Call(List<Behaviour> list, string method)
		{
			foreach (Behaviour b in list) { if (b.started && Runs(b)) { Send(b, method); } }
		}

		// Text is converted to the parameter's type; an exception is logged, as Unity does.
		internal static void Send(Component c, string method, object value = null)
		{
			if (!methods.TryGetValue((c.GetType(), method), out MethodInfo m)) {
				for (Type t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType) {
					m = t.GetMethod(method, declared);
				}
				methods[(c.GetType(), method)] = m;
			}
			if (m == null) { return; }
			ParameterInfo[] p = m.GetParameters();
			if (value is string s && p.Length == 1 && p[0].ParameterType != typeof(string)) {
				value = Convert.ChangeType(s, p[0].ParameterType, CultureInfo.InvariantCulture);
			}
			try {
				m.Invoke(c, p.Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		Action calls;

		public void AddListener(Action call)
		{
			calls += call;
		}

		public void Invoke()
		{
			calls?.Invoke();
		}
	}
}
