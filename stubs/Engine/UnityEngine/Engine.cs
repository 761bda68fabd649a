// Stands in for the Unity 4 engine (UnityEngine): the headless player loop. One frame runs the posted
// actions, pending Start, Update, due Invoke/InvokeRepeating, coroutines, LateUpdate, then the deferred
// Destroy. Engine messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, SendMessage, Invoke)
// are found by name through reflection on the runtime type, private methods included.
// Invokes keep firing while their behaviour is disabled or inactive (until cancelled or destroyed);
// coroutines stop when their object is deactivated or destroyed.
// Instantiate copies what Unity serializes: public and [SerializeField] fields (no delegates, no
// dictionaries or other non-serializable classes), private value-type fields and auto-property
// backing fields; arrays and List<T> are copied shallowly; references into the copied hierarchy are
// pointed at the copies.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		sealed class Timer
		{
			public MonoBehaviour owner; public string method; public float due, rate; public bool dead;
		}
		sealed class Routine
		{
			public MonoBehaviour owner; public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait; public float until; public int frame; public Coroutine handle; public bool dead;
		}

		internal static int building;
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Component> startQueue = new List<Component>();
		static readonly List<Component> updatables = new List<Component>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
		static readonly ConcurrentDictionary<(Type, string), MethodInfo[]> methodCache = new ConcurrentDictionary<(Type, string), MethodInfo[]>();
		static readonly ConcurrentDictionary<Type, FieldInfo[]> fieldCache = new ConcurrentDictionary<Type, FieldInfo[]>();

		/// <summary>Exceptions thrown by engine-called code (logged and swallowed, as Unity does).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		// ---------------------------------------------------------------- frame

		public static void Frame(float deltaSeconds)
		{
			Time.deltaTime = deltaSeconds;
			Time.time += deltaSeconds;
			Time.frameCount++;

			Action a;
			while (posted.TryDequeue(out a))
			{
				try { a(); } catch (Exception e) { Report(e); }
			}

			Component[] starting = startQueue.ToArray();
			startQueue.Clear();
			foreach (Component c in starting)
			{
				c.startQueued = false;
				if (c.destroyed || c.started || !c.onEnabled) continue;
				c.started = true;
				CallHook(c, "Start");
			}

			// Only Start, Update and LateUpdate run each frame here; FixedUpdate and OnGUI are
			// never called, while Unity calls them on physics steps and GUI events.
			updatables.RemoveAll(c => c.destroyed);
			Component[] upd = updatables.ToArray();
			foreach (Component c in upd)
				if (!c.destroyed && c.started && c.onEnabled) CallHook(c, "Update");

			RunInvokes();
			RunCoroutines();

			foreach (Component c in upd)
				if (!c.destroyed && c.started && c.onEnabled) CallHook(c, "LateUpdate");

			for (int i = delayedDestroys.Count - 1; i >= 0; i--)
				if (delayedDestroys[i].Value <= Time.time)
				{
					QueueDestroy(delayedDestroys[i].Key);
					delayedDestroys.RemoveAt(i);
				}
			for (int pass = 0; pass < 10 && destroyQueue.Count > 0; pass++)
			{
				Object[] q = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in q) DestroyNow(o);
			}
		}

		public static void Post(Action a) { posted.Enqueue(a); }

		public static void Reset()
		{
			foreach (GameObject g in roots.ToArray()) MarkDestroyed(g);
			foreach (GameObject g in prefabs.Values) MarkDestroyed(g);
			roots.Clear(); startQueue.Clear(); updatables.Clear(); timers.Clear(); routines.Clear();
			destroyQueue.Clear(); delayedDestroys.Clear(); builders.Clear(); prefabs.Clear(); PrefabResolver = null;
			Action a;
			while (posted.TryDequeue(out a)) { }
			PlayerPrefs.values.Clear();
			Errors.Clear();
			QuitRequested = false;
			building = 0;
			Time.time = 0f; Time.deltaTime = 0f; Time.frameCount = 0;
			Application.ResetPaths();
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform.children) MarkDestroyed(t.gameObject);
		}

		// ---------------------------------------------------------------- scene

		public static IEnumerable<GameObject> Roots
		{
			get { return roots.FindAll(g => !g.destroyed); }
		}

		internal static void AddRoot(GameObject g) { if (!g.isAsset && !g.destroyed) roots.Add(g); }
		internal static void RemoveRoot(GameObject g) { roots.Remove(g); }

		// Where several objects share a name (pooled buildings), each is tried in turn; "#N" names
		// the N-th child (from 0), for cells cloned under one name.
		public static GameObject FindPath(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in roots.ToArray())
			{
				GameObject found = g.name == parts[0] ? FindPath(g.transform, parts, 1) : null;
				if (found != null) return found;
			}
			return null;
		}

		static GameObject FindPath(Transform t, string[] parts, int i)
		{
			if (t.gameObject.destroyed) return null;
			if (i == parts.Length) return t.gameObject;
			int n;
			if (parts[i].StartsWith("#") && int.TryParse(parts[i].Substring(1), out n))
				return n >= 0 && n < t.children.Count ? FindPath(t.children[n], parts, i + 1) : null;
			foreach (Transform c in t.children.ToArray())
			{
				GameObject found = c.name == parts[i] ? FindPath(c, parts, i + 1) : null;
				if (found != null) return found;
			}
			return null;
		}

		// ---------------------------------------------------------------- components and lifecycle

		public static T Add<T>(GameObject go) where T : Component { return (T)AddComponent(go, typeof(T), true); }

		internal static Component AddComponent(GameObject go, Type type, bool wire)
		{
			if (!Addable(type))
			{
				Debug.LogError("AddComponent: cannot add " + type.Name);
				return null;
			}
			Component c = Create(type);
			c.Attach(go);
			go.components.Add(c);
			if (wire) Wire(c);
			if (go.activeInHierarchy) Enable(c);
			return c;
		}

		static bool Addable(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && t != typeof(Transform)
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
		}

		static Component Create(Type type)
		{
			try { return (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		// Scene data: each null public field of a GameObject or component type gets a blank child named
		// after the field, carrying that component (a GameObject field gets just the child).
		public static void Wire(Component c)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (f.IsInitOnly || f.IsDefined(typeof(HideInInspector), true) || f.IsDefined(typeof(NonSerializedAttribute), true)) continue;
					if (ft != typeof(GameObject) && ft != typeof(Transform) && !Addable(ft)) continue;
					if ((object)f.GetValue(c) != null) continue;
					GameObject child = new GameObject(f.Name);
					child.transform.SetParentRaw(c.transform);
					child.layer = c.gameObject.layer;
					object value;
					if (ft == typeof(GameObject)) value = child;
					else if (ft == typeof(Transform)) value = child.transform;
					else value = AddComponent(child, ft, false);
					f.SetValue(c, value);
				}
		}

		static bool IsEnabled(Component c)
		{
			Behaviour b = c as Behaviour;
			return b == null || b.enabledValue;
		}

		// The component's object became active (or the component was added to an active object).
		static void Enable(Component c)
		{
			if (c.destroyed || c is Transform) return;
			if (!c.awoken)
			{
				c.awoken = true;
				if (HasMethod(c.GetType(), "Update") || HasMethod(c.GetType(), "LateUpdate")) updatables.Add(c);
				CallHook(c, "Awake");
				if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			}
			if (IsEnabled(c) && !c.onEnabled)
			{
				c.onEnabled = true;
				if (!c.started && !c.startQueued) { c.startQueued = true; startQueue.Add(c); }
				CallHook(c, "OnEnable");
			}
		}

		static void Disable(Component c)
		{
			if (!c.onEnabled) return;
			c.onEnabled = false;
			CallHook(c, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (b.enabledValue) Enable(b); else Disable(b);
		}

		internal static void ActivationChanged(GameObject g, bool was)
		{
			bool now = g.activeInHierarchy;
			if (was != now) Propagate(g, now);
		}

		static void Propagate(GameObject g, bool on)
		{
			if (g.destroyed || g.activeInHierarchy != on) return;
			foreach (Component c in g.components.ToArray())
			{
				if (c.destroyed || g.activeInHierarchy != on) continue;
				if (on) Enable(c); else Disable(c);
			}
			foreach (Transform t in g.transform.children.ToArray())
				if (t.gameObject.activeSelf) Propagate(t.gameObject, on);
		}

		// ---------------------------------------------------------------- messages by name

		static MethodInfo[] Methods(Type type, string name)
		{
			return methodCache.GetOrAdd((type, name), k =>
			{
				for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				{
					List<MethodInfo> found = new List<MethodInfo>();
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) found.Add(m);
					if (found.Count > 0) return found.ToArray();
				}
				return new MethodInfo[0];
			});
		}

		static bool HasMethod(Type type, string name) { return Methods(type, name).Length > 0; }

		static MethodInfo Pick(MethodInfo[] ms, bool withArg)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in ms)
				if (m.GetParameters().Length == 0) none = none ?? m; else one = one ?? m;
			return withArg ? (one ?? none) : (none ?? one);
		}

		static void Call(Component c, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg == null) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (!pt.IsInstanceOfType(arg))
				{
					try { arg = Convert.ChangeType(arg, pt); }
					catch (Exception) { Debug.LogError("Failed to call function " + m.Name + " of class " + c.GetType().Name + ": wrong argument " + arg.GetType().Name); return; }
				}
				args = new[] { arg };
			}
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (Exception e) { Report(e); }
		}

		static void CallHook(Component c, string name)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return;
			MethodInfo m = Pick(ms, false);
			// A hook written as a coroutine (an IEnumerator Start, for example) is only called and
			// its enumerator dropped, so none of its body runs, whereas Unity starts it as a
			// coroutine.
			if (m.GetParameters().Length == 0) Call(c, m, null);
		}

		static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.LogException(e);
		}

		// Calls the method on every component of an active object; true when some component has it.
		internal static bool SendMessage(GameObject g, string name, object value)
		{
			if (Object.IsNull(g) || !g.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in g.components.ToArray())
			{
				if (c.destroyed) continue;
				MethodInfo[] ms = Methods(c.GetType(), name);
				if (ms.Length == 0) continue;
				any = true;
				Call(c, Pick(ms, value != null), value);
			}
			return any;
		}

		// ---------------------------------------------------------------- Invoke

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			timers.Add(new Timer { owner = mb, method = method, due = Time.time + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			foreach (Timer t in timers)
				if (t.owner == (object)mb && (method == null || t.method == method)) t.dead = true;
			timers.RemoveAll(t => t.dead);
		}

		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			foreach (Timer t in timers)
				if (!t.dead && t.owner == (object)mb && (method == null || t.method == method)) return true;
			return false;
		}

		static void RunInvokes()
		{
			foreach (Timer t in timers.ToArray())
			{
				if (t.dead) continue;
				if (t.owner.destroyed) { t.dead = true; continue; }
				if (t.due > Time.time) continue;
				if (t.rate >= 0f) t.due += t.rate; else t.dead = true;
				MethodInfo[] ms = Methods(t.owner.GetType(), t.method);
				MethodInfo m = ms.Length == 0 ? null : Pick(ms, false);
				if (m == null || m.GetParameters().Length != 0)
					Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
				else Call(t.owner, m, null);
			}
			timers.RemoveAll(t => t.dead);
		}

		// ---------------------------------------------------------------- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = mb, handle = new Coroutine() };
			r.stack.Push(routine);
			Step(r);
			if (!r.dead) routines.Add(r);
			return r.handle;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Coroutine handle)
		{
			foreach (Routine r in routines)
				if (r.owner == (object)mb && (handle == null || r.handle == handle)) Finish(r);
		}

		static void Finish(Routine r) { r.dead = true; r.handle.done = true; }

		static void Step(Routine r)
		{
			r.frame = Time.frameCount;
			while (true)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); Finish(r); return; }
				if (!more)
				{
					r.stack.Pop();
					if (r.stack.Count == 0) { Finish(r); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				r.wait = y;
				if (y is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static bool Ready(Routine r)
		{
			if (Time.frameCount <= r.frame) return false;
			object w = r.wait;
			if (w is WaitForSeconds) return Time.time >= r.until;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			// Any other yielded value, null included, resumes on the next frame; in Unity a
			// WaitForEndOfFrame resumes later in the same frame and a WaitForFixedUpdate after the
			// next physics step.
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.dead) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { Finish(r); continue; }
				if (Ready(r)) Step(r);
			}
			routines.RemoveAll(r => r.dead);
		}

		// ---------------------------------------------------------------- Destroy

		static bool IsAsset(Object o)
		{
			GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			return g != null && g.isAsset && building == 0;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj)) return;
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			if (IsAsset(obj)) { Debug.LogError("Destroying assets is not permitted (" + obj.name + ")."); return; }
			if (t > 0f) delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else QueueDestroy(obj);
		}

		static void QueueDestroy(Object obj)
		{
			if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject g = obj as GameObject;
			if (g != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(g, tree);
				foreach (GameObject x in tree)
					foreach (Component c in x.components.ToArray()) if (!c.destroyed) Disable(c);
				foreach (GameObject x in tree)
					foreach (Component c in x.components.ToArray()) if (!c.destroyed && c.awoken) CallHook(c, "OnDestroy");
				Transform p = g.transform.parent;
				if (p != null) p.children.Remove(g.transform);
				else RemoveRoot(g);
				foreach (GameObject x in tree) MarkDestroyed(x);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) return;
				Disable(comp);
				if (comp.awoken) CallHook(comp, "OnDestroy");
				comp.destroyed = true;
				if (comp.gameObject != null) comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void Collect(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform t in g.transform.children) Collect(t.gameObject, list);
		}

		// ---------------------------------------------------------------- Instantiate

		internal static Object Instantiate(Object original)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject g = original as GameObject;
			Component comp = original as Component;
			if (g == null && comp == null)
			{
				Object o = original.CloneRaw();
				o.name = original.name + "(Clone)";
				return o;
			}
			GameObject src = g ?? comp.gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneNode(src, null, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			root.SetActive(src.activeSelf);
			return g != null ? (Object)root : (Object)map[comp];
		}

		static GameObject CloneNode(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject g = new GameObject(src.name);
			g.SetActiveRaw(parent == null ? false : src.activeSelf);
			g.layer = src.layer;
			g.tag = src.tag;
			if (parent != null) g.transform.SetParentRaw(parent);
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components.ToArray())
			{
				if (c.destroyed || c is Transform) continue;
				Component copy = Create(c.GetType());
				copy.Attach(g);
				g.components.Add(copy);
				if (c is Behaviour) ((Behaviour)copy).enabledValue = ((Behaviour)c).enabledValue;
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform t in src.transform.children.ToArray())
				if (!t.destroyed) CloneNode(t.gameObject, g.transform, map, pairs);
			return g;
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in CopyableFields(src.GetType()))
				f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static FieldInfo[] CopyableFields(Type type)
		{
			return fieldCache.GetOrAdd(type, tt =>
			{
				List<FieldInfo> list = new List<FieldInfo>();
				for (Type t = tt; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (Serialized(f)) list.Add(f);
				return list.ToArray();
			});
		}

		static bool Serialized(FieldInfo f)
		{
			Type ft = f.FieldType;
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), true)) return false;
			if (typeof(Delegate).IsAssignableFrom(ft)) return false;
			if (ft.IsValueType) return true;
			bool visible = f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.Name.Contains("k__BackingField");
			if (!visible) return false;
			if (ft == typeof(string) || typeof(Object).IsAssignableFrom(ft) || ft.IsArray || ft == typeof(AnimationCurve)) return true;
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return true;
			if (typeof(IEnumerable).IsAssignableFrom(ft) || ft == typeof(object)) return false;
			return ft.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Array arr = v as Array;
			if (arr != null)
			{
				Array copy = (Array)arr.Clone();
				if (!arr.GetType().GetElementType().IsValueType && arr.Rank == 1)
					for (int i = 0; i < copy.Length; i++)
					{
						object e = copy.GetValue(i);
						if (e is Object && map.TryGetValue(e, out m)) copy.SetValue(m, i);
					}
				return copy;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(e is Object && map.TryGetValue(e, out m) ? m : e);
				return list;
			}
			return v;
		}

		// ---------------------------------------------------------------- prefabs

		/// <summary>Builds the prefab of a path that no RegisterPrefab names (null: no such resource).</summary>
		public static Func<string, GameObject> PrefabResolver;

		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			builders[path] = build;
			prefabs.Remove(path);
		}

		// Built once, on first load, as an asset: no lifecycle calls, not in the scene.
		internal static GameObject LoadPrefab(string path)
		{
			GameObject go;
			if (prefabs.TryGetValue(path, out go)) return go;
			Func<GameObject> build;
			if (!builders.TryGetValue(path, out build) && PrefabResolver == null) return null;
			building++;
			try { go = build != null ? build() : PrefabResolver(path); }
			catch (Exception e) { Report(e); go = null; }
			finally { building--; }
			if (go == null) return null;
			MarkAsset(go);
			prefabs[path] = go;
			return go;
		}

		static void MarkAsset(GameObject g)
		{
			if (!g.isAsset && g.transform.parent == null) RemoveRoot(g);
			g.isAsset = true;
			foreach (Transform t in g.transform.children) MarkAsset(t.gameObject);
		}
	}
}
