// Stands in for the Unity 4 engine (UnityEngine): Object, GameObject, the components and the transform
// tree, run headless. The frame loop, lifecycle calls, Instantiate and prefabs live in Engine.cs.
// World positions follow the parents' position, rotation and scale. Not modelled: physics,
// rendering and sound output.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		/// <summary>
		/// The ID here is the runtime's identity hash code, which, unlike a Unity instance ID, is
		/// not guaranteed to differ between two live objects.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o)
		{
			if (o == null) return destroyed;
			return ReferenceEquals(this, o);
		}
		public override int GetHashCode() { return GetInstanceID(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		internal Object CloneRaw() { Object o = (Object)MemberwiseClone(); o.destroyed = false; return o; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		/// <summary>
		/// Does nothing in this stub, while Unity keeps the target from being destroyed when a new
		/// scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Engine.Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : (o is Component ? ((Component)o).transform : null);
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			// Only components are found here, and each root is searched even when it is itself
			// inactive (only its inactive children are skipped), whereas Unity leaves out
			// everything on inactive objects.
			foreach (GameObject root in Engine.Roots)
				foreach (Component c in root.GetComponentsInChildren(type, false)) list.Add(c);
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		bool activeSelfValue = true;
		Transform tr;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			isAsset = Engine.building > 0;
			tr = new Transform();
			tr.Attach(this);
			components.Add(tr);
			Engine.AddRoot(this);
		}
		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset || !activeSelfValue) return false;
				Transform p = tr.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		internal void SetActiveRaw(bool value) { activeSelfValue = value; }

		public void SetActive(bool value)
		{
			if (destroyed || activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			Engine.ActivationChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T), false); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type, false); }

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T) list.Add((T)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in GetComponentsInChildren(typeof(T), includeInactive)) list.Add((T)c);
			return list.ToArray();
		}
		internal List<Component> GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			Collect(type, includeInactive, list);
			return list;
		}
		void Collect(Type type, bool includeInactive, List<Component> list)
		{
			// The calling object's own components are collected even when that object is inactive,
			// while Unity's GetComponentsInChildren without includeInactive finds nothing on an
			// inactive object.
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			foreach (Transform child in tr.children)
				if (includeInactive || child.gameObject.activeSelf) child.gameObject.Collect(type, includeInactive, list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = tr; t != null; t = t.parent)
				any |= Engine.SendMessage(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = Engine.SendMessage(this, methodName, value);
			foreach (Transform child in tr.children.ToArray())
				if (child.gameObject.activeInHierarchy) { child.gameObject.BroadcastMessage(methodName, value, SendMessageOptions.DontRequireReceiver); any = true; }
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, startQueued, onEnabled;

		internal void Attach(GameObject g) { go = g; }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name
		{
			get { return go == null ? base.name : go.name; }
			set { if (go == null) base.name = value; else go.name = value; }
		}
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, value, options); }

		public Camera camera { get { return go.camera; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}
		// Unity 4: assigning parent keeps the world position and scale.
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (IsNull(p)) p = null;
			if (p == parentT) return;
			if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot parent " + name + " under its own child."); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			SetParentRaw(p);
			if (worldPositionStays)
			{
				rotation = wr;
				position = wp;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			Engine.ActivationChanged(go, was);
		}
		internal void SetParentRaw(Transform p)
		{
			if (parentT != null) parentT.children.Remove(this);
			else Engine.RemoveRoot(go);
			parentT = p;
			if (p != null) p.children.Add(this);
			else Engine.AddRoot(go);
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Vector3 lossyScale
		{
			get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 l = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentT == null ? l : parentT.TransformPoint(l);
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = parentT == null ? p : parentT.InverseTransformPoint(p);
			Vector3 d = Quaternion.Inverse(localRotation) * (l - localPosition), s = localScale;
			return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.parentT) if (t == p) return true;
			return false;
		}
		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.parent = null; }
		// Find: a direct child by name, or a "a/b" path of children.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (!c.destroyed && c.go.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Camera : Behaviour
	{
		public float depth;
		public bool orthographic = true;
		public float orthographicSize = 1f;
		public float nearClipPlane = -10f, farClipPlane = 10f;
		public float fieldOfView = 60f;
		public int cullingMask = -1;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Orthographic mapping: the screen centre is the camera position, half the screen height
		// spans orthographicSize world units, turned by the camera's rotation.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = orthographicSize / (Screen.height / 2f);
			return transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float k = (Screen.height / 2f) / orthographicSize;
			Vector3 d = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(d.x * k + Screen.width / 2f, d.y * k + Screen.height / 2f, d.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		/// <summary>
		/// The ray starts in the camera's own plane (screen z 0) rather than on the near clip plane
		/// as in Unity.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), transform.rotation * Vector3.forward); }
	}

	public sealed class AudioClip : Object
	{
		public float length;
	}

	// Plays nothing; keeps the state the code sets and reads.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1f;
		/// <summary>
		/// Only stored: nothing starts playback on Awake, so isPlaying stays false until Play is
		/// called, unlike Unity with a clip set.
		/// </summary>
		public bool playOnAwake = true;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = clip != null; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class TextAsset : Object
	{
		public byte[] bytes = new byte[0];
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}
}
