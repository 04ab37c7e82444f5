// Stand-in for the engine's (Unity's) object model: Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour. Plain C#: positions and names, no meshes or rendering. Host.cs runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Host.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }
		public static void DestroyObject(Object obj) { Host.Destroy(obj, 0f); }
		public static void DontDestroyOnLoad(Object obj) { GameObject go = Host.OwnerOf(obj); if (go) go.transform.root.gameObject.keepOnLoad = true; }
		public static Object Instantiate(Object original) { return Host.Clone(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Host.Clone(original);
			Transform t = Host.OwnerOf(o).transform;
			t.position = position; t.rotation = rotation;
			return o;
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		/// <summary>
		/// Unlike Unity, which leaves out inactive objects, both finders here also return
		/// components of inactive objects; only destroyed ones are skipped.
		/// </summary>
		public static Object FindObjectOfType(Type t) { return Host.Live.SelectMany(g => g.components).FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Host.Live.SelectMany(g => g.components).OfType<T>().ToArray(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, isAsset, keepOnLoad;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			isAsset = Host.buildingAsset;
			transform = new RectTransform();
			Attach(transform);
			Host.Register(this);
			foreach (Type t in components) AddComponent(t);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag(string t) { return tag == t; }

		internal void Attach(Component c) { c.gameObject = this; components.Add(c); }
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			if (activeInHierarchy && !isAsset) Host.Awake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (isAsset || was == activeInHierarchy) return;
			foreach (GameObject g in Host.Hierarchy(this).Where(g => g.activeSelfValue))
				foreach (Component c in g.components.ToList())
					if (value) Host.Awake(c); else Host.Disable(c);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(c => !((Component)(object)c).destroyed); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Host.Hierarchy(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToList())
				if (c is MonoBehaviour && !c.destroyed) received |= Host.Call(c, method, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject g in Host.Live)
				if (g.name == path[0] && g.activeInHierarchy && (path.Length == 1 || g.transform.parent == null))
				{
					if (path.Length == 1) return g;
					Transform t = g.transform.Find(string.Join("/", path.Skip(1)));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			return null;
		}
		// The engine documents no order. The stand-in finds the newest tagged object first because where
		// two live objects share a tag, the game's scripts mean the one made last: the tutorial prompt's
		// buttons destroy "Tutorial", a tag the HUD's hints carry too, and a pop-up made again while the
		// last one fades out is looked up by its tag.
		public static GameObject FindWithTag(string tag) { return Host.Live.LastOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		/// <summary>
		/// In this stub a tag that was never defined simply finds nothing (null here, an empty
		/// array below), whereas Unity throws an exception for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public bool CompareTag(string t) { return gameObject.tag == t; }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (gameObject.activeInHierarchy && !gameObject.isAsset) { if (value) Host.Awake(this); else Host.Disable(this); }
			}
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner; internal float wakeAt; internal bool done;
	}
	public class AsyncOperation : YieldInstruction
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoke, started;

		public void Invoke(string method, float time) { Host.invokes.Add(new Host.Pending { owner = this, method = method, at = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string method, float time, float repeatRate) { Host.invokes.Add(new Host.Pending { owner = this, method = method, at = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke() { Host.invokes.RemoveAll(p => p.owner == (object)this); }
		public void CancelInvoke(string method) { Host.invokes.RemoveAll(p => p.owner == (object)this && p.method == method); }

		/// <summary>
		/// On an inactive object this stub returns a Coroutine that ends before its first step,
		/// without a message. Unity instead logs an error and starts nothing.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}
		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		public Vector3 lossyScale { get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		// Translate and Rotate act in the object's own axes.
		public void Translate(Vector3 d) { position += TransformDirection(d); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 euler) { rotation = rotation * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position); }
	}

	// Every object's transform is a RectTransform here, so UI lookups of it always succeed.
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}
}
