// Stand-in for the engine's (Unity's) player loop and its static services: Time, Resources,
// Application, Screen, Input, Debug. The host program (example/, tests/) builds scenes and prefabs
// in code and steps the frames; nothing runs on its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static float FrameTime = 1f / 30f;
		internal static bool buildingAsset;
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string levelToLoad;

		internal class Pending { public MonoBehaviour owner; public string method; public float at, repeat; }

		public static IEnumerable<GameObject> Live { get { return scene.Where(g => !g.destroyed); } }

		// Ends the whole world, as quitting the player does, and starts an empty one.
		public static void Reset()
		{
			foreach (GameObject g in scene.ToList()) DestroyNow(g);
			foreach (GameObject g in prefabs.Values) g.destroyed = true;
			scene.Clear(); scenes.Clear(); prefabBuilders.Clear(); prefabs.Clear(); doomed.Clear();
			invokes.Clear(); coroutines.Clear(); levelToLoad = null;
			Time.Reset(); Input.Clear(); Physics.Clear(); GUI.Drawn.Clear();
			Application.loadedLevelName = ""; Random.InitState(1);
		}
		public static void AddScene(string name, Action build) { scenes[name] = build; }
		public static void AddPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

		public static void LoadScene(string name)
		{
			foreach (GameObject g in scene.ToList())
				if (!g.destroyed && !g.transform.root.gameObject.keepOnLoad) DestroyNow(g);
			Application.loadedLevelName = name;
			scenes[name]();
		}

		internal static GameObject LoadPrefab(string path)
		{
			GameObject p;
			if (prefabs.TryGetValue(path, out p)) return p;
			buildingAsset = true;
			try
			{
				Func<GameObject> build;
				p = prefabBuilders.TryGetValue(path, out build) ? build() : new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			}
			finally { buildingAsset = false; }
			return prefabs[path] = p;
		}

		internal static void Register(GameObject g) { if (!g.isAsset) scene.Add(g); }

		public static void Run(float seconds) { for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Step(); }

		public static void Step()
		{
			Time.Advance(FrameTime);
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToList())
				if (Runs(b)) { b.started = true; object r = Invoke(b, "Start", null); if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r); }
			// The fixed steps (FixedUpdate and the physics) run only while the game's time runs.
			if (Time.timeScale > 0) { Broadcast("FixedUpdate"); Physics.Simulate(); }
			foreach (Pending p in invokes.Where(p => p.at <= Time.time).ToList())
			{
				if (p.repeat < 0) invokes.Remove(p); else p.at += Math.Max(p.repeat, FrameTime);
				if (p.owner && !Call(p.owner, p.method, null)) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
			}
			Broadcast("Update");
			foreach (Coroutine c in coroutines.ToList()) Resume(c);
			coroutines.RemoveAll(c => c.done);
			Broadcast("LateUpdate");
			GUI.Drawn.Clear();
			Broadcast("OnGUI");
			Input.EndFrame();
			foreach (KeyValuePair<Object, float> d in doomed.Where(d => d.Value <= Time.time).ToList()) { doomed.Remove(d); DestroyNow(d.Key); }
			if (levelToLoad != null) { string l = levelToLoad; levelToLoad = null; LoadScene(l); }
		}

		static IEnumerable<MonoBehaviour> Behaviours() { return scene.ToList().SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>(); }
		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoke && b.enabled && b.gameObject.activeInHierarchy; }
		static void Broadcast(string method)
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList()) if (Runs(b)) Invoke(b, method, null);
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (c is ParticleSystem && ((ParticleSystem)c).playOnAwake) ((ParticleSystem)c).Play(); // plays from its object's start
			if (b == null) return;
			if (!b.awoke) { b.awoke = true; Invoke(b, "Awake", null); }
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Invoke(b, "OnEnable", null);
		}
		internal static void Disable(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !b.awoke) return;
			Invoke(b, "OnDisable", null);
			foreach (Coroutine co in coroutines) if (co.owner == (object)b) co.done = true;
		}

		static MethodInfo Method(Type t, string name)
		{
			string key = t.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type k = t; k != null && m == null; k = k.BaseType)
					m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			return m;
		}
		// Calls a method by name as the engine's messages do; false when the component has none.
		internal static bool Call(Component c, string name, object value)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return false;
			object r = Invoke(c, name, value);
			if (r is IEnumerator) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
			return true;
		}
		internal static object Invoke(Component c, string name, object value)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			// As the engine does, a script's exception is logged and the caller goes on.
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Resume(c);
			return c;
		}
		static void Resume(Coroutine c)
		{
			while (!c.done)
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
				if (c.wakeAt > Time.time) return;
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogError(e); c.done = true; return; }
				if (!more) { c.stack.Pop(); if (c.stack.Count == 0) c.done = true; continue; }
				object y = top.Current;
				if (y is WaitForSeconds) { c.wakeAt = Time.time + ((WaitForSeconds)y).seconds; return; }
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine) { Coroutine inner = (Coroutine)y; c.stack.Push(WaitFor(inner)); continue; }
				if (y is AsyncOperation) continue;
				return;
			}
		}
		static IEnumerator WaitFor(Coroutine inner) { while (!inner.done) yield return null; }

		public static void Destroy(Object obj, float t)
		{
			if (obj) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c.gameObject.activeInHierarchy) Disable(c);
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoke) Invoke(c, "OnDestroy", null);
				c.destroyed = true; c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject g in Hierarchy(go).ToList())
			{
				foreach (Component c in g.components.ToList())
				{
					if (g.activeInHierarchy) Disable(c);
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoke) Invoke(c, "OnDestroy", null);
					c.destroyed = true;
				}
				g.destroyed = true;
				scene.Remove(g);
			}
			invokes.RemoveAll(p => p.owner.destroyed);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		internal static GameObject OwnerOf(Object o) { return o is GameObject ? (GameObject)o : o is Component ? ((Component)o).gameObject : null; }
		internal static IEnumerable<GameObject> Hierarchy(GameObject root)
		{
			yield return root;
			foreach (Transform t in root.transform.children.ToList())
				foreach (GameObject g in Hierarchy(t.gameObject)) yield return g;
		}

		// Copies an object with its children and components; references into the copied hierarchy
		// are pointed at the copies, as the engine's Instantiate does.
		internal static Object Clone(Object original)
		{
			GameObject src = OwnerOf(original);
			if (src == null) return original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) Remap(pair.Value, map);
			copy.transform.position = src.transform.position;
			foreach (GameObject g in Hierarchy(copy))
				if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Awake(c);
			return (Object)map[original];
		}
		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.activeSelfValue = src.activeSelfValue;
			g.isAsset = false;
			map[src] = g; map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			((RectTransform)g.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
			foreach (Component c in src.components.Where(c => !(c is Transform)))
			{
				if (c is Animator.EventRunner) continue;
				Component k = (Component)Activator.CreateInstance(c.GetType(), true);
				CopyFields(c, k);
				g.Attach(k);
				map[c] = k;
			}
			foreach (Transform t in src.transform.children)
				CopyTree(t.gameObject, map).transform.SetParent(g.transform, false);
			return g;
		}
		// Copies what the engine serializes: public and [SerializeField] fields of the game's
		// scripts (private ones keep their initial values), every field of the engine's own parts;
		// arrays and collections are copied, not shared.
		static void CopyFields(Component from, Component to)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Namespace != null && t.Namespace.StartsWith("UnityEngine"))) continue;
					object v = f.GetValue(from);
					if (v is Array) v = ((Array)v).Clone();
					else if (v is ICollection && f.FieldType.IsGenericType) v = Activator.CreateInstance(v.GetType(), v);
					f.SetValue(to, v);
				}
			MonoBehaviour b = to as MonoBehaviour;
			if (b != null) { b.awoke = false; b.started = false; }
		}
		static void Remap(object copy, Dictionary<object, object> map)
		{
			for (Type t = copy.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(copy), to;
					if (v != null && map.TryGetValue(v, out to)) f.SetValue(copy, to);
					else if (v is Object[])
					{
						Object[] a = (Object[])((Object[])v).Clone();
						for (int i = 0; i < a.Length; i++) if (a[i] != null && map.TryGetValue(a[i], out to)) a[i] = (Object)to;
						f.SetValue(copy, a);
					}
				}
		}

		// Sets Application.LoadLevel's scene to be built at the end of this frame.
		internal static void LoadLevel(string name) { levelToLoad = name; }

		public static void Tap(float x, float y) { Input.Tap(new Vector2(x, y)); }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; }
		internal static void Advance(float dt)
		{
			// Unlike Unity, where fixedDeltaTime is a setting (0.02 by default) that frames leave
			// alone, each frame here overwrites it with the frame's scaled deltaTime. At FrameTime
			// 1/30 and timeScale 1, it reads about 0.0333.
			deltaTime = dt * timeScale; fixedDeltaTime = deltaTime; time += deltaTime;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// A path with no registered builder loads as a new empty object named after its last path
		/// segment, whereas Unity returns null for a missing resource.
		/// </summary>
		public static Object Load(string path) { return Host.LoadPrefab(path); }
		/// <summary>
		/// Unloads nothing here, unlike Unity.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class Application
	{
		/// <summary>
		/// A folder under the system temp directory, not Unity's per-platform application data
		/// folder.
		/// </summary>
		public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "animal-game");
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 and writable here, whereas Unity reports the real display size
		/// through read-only properties.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public enum TouchPhase { Began, Ended }
	public struct Touch
	{
		public Vector2 position; public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static bool mouseDown;
		public static Vector3 mousePosition;
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		/// <summary>
		/// Only button 0 can read as pressed here, and only in the frame of a Host.Tap, whereas
		/// Unity reports every mouse button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		internal static void Tap(Vector2 p)
		{
			touches.Clear();
			touches.Add(new Touch { position = p, phase = TouchPhase.Began });
			mousePosition = p; mouseDown = true;
		}
		// A tap lasts one frame: it began, and it ends on the next.
		internal static void EndFrame()
		{
			if (touches.Count > 0 && touches[0].phase == TouchPhase.Began)
			{ Touch t = touches[0]; t.phase = TouchPhase.Ended; touches[0] = t; }
			else touches.Clear();
			mouseDown = false;
		}
		internal static void Clear() { touches.Clear(); mouseDown = false; }
	}

	// The scripts' log: nothing reads their Log lines, so none is kept; an error is printed, as the
	// start prints its own.
	public static class Debug
	{
		public static void Log(object message) { }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}
}
