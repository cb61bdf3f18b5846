// Stand-in for the Unity engine (see DESIGN.md, "The engine stand-in"): the members of UnityEngine that src calls,
// doing the plain work they name. This file: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour and the
// engine's object bookkeeping (activation, Awake/OnEnable/OnDisable/OnDestroy, destroy at end of frame, Instantiate,
// scene unload). The frame loop that drives it is PlayerLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public HideFlags hideFlags { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object x, Object y) => Dead(x) ? Dead(y) : !Dead(y) && ReferenceEquals(x, y);
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => !Dead(exists);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";
		internal Object ShallowCopy() => (Object)MemberwiseClone();

		public static void Destroy(Object obj) => Engine.QueueDestroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Engine.QueueDestroy(obj, t);
		public static void DestroyObject(Object obj) => Engine.QueueDestroy(obj, 0f);

		// Keeps the root of the object's hierarchy through scene loads.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.go;
			if (go != null) Engine.Root(go).keep = true;
		}

		public static Object Instantiate(Object original) => Engine.Instantiate(original);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original);

		public static Object FindObjectOfType(Type type) { var all = Engine.FindAll(type, true); return all.Count > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type) => Engine.FindAll(type, false).ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, keep, asset; // activeSelf; kept through loads (on roots); prefab (on roots)
		readonly Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			Engine.Attach(this, m_transform);
			Engine.objects.Add(this);
		}

		public Transform transform => m_transform;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag that is not defined in the
		/// tag manager is assigned.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool CompareTag(string tag) => this.tag == tag;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (m_transform.m_parent == null || m_transform.m_parent.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = Engine.Running(this);
			self = value;
			Engine.Changed(this, was);
		}

		public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			return default;
		}

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) { var all = GetComponentsInChildren<T>(includeInactive); return all.Length > 0 ? all[0] : default; }
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var r = new List<T>();
			if (includeInactive || activeInHierarchy) Engine.Collect(this, includeInactive, r);
			return r.ToArray();
		}

		// Active objects only; a name with '/' is matched as a path ("/Root/Child" from a root).
		public static GameObject Find(string name)
		{
			foreach (var go in Engine.objects)
				if (!go.destroyed && !go.asset && go.self && go.m_transform.m_parent == null)
				{
					var found = Engine.FindActive(go, name);
					if (found != null) return found;
				}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string tag) => go.CompareTag(tag);

		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
		public T[] GetComponents<T>() { var r = new List<T>(); GetComponents(r); return r.ToArray(); }
		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (var c in go.components) if (c is T t) results.Add(t);
		}

		// Run on the shallow copy that Instantiate makes: engine state starts afresh.
		internal virtual void ResetCopy() { destroyed = false; }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
		// World position: parents' positions and scales applied (no rotation in this stand-in). Re-parenting keeps world
		// position and scale unless told otherwise, as in Unity.
		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.Lossy, localPosition); }
			set { localPosition = m_parent == null ? value : Vector3.Divide(value - m_parent.position, m_parent.Lossy); }
		}
		internal Vector3 Lossy => m_parent == null ? localScale : Vector3.Scale(m_parent.Lossy, localScale);

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_parent)) return;
			for (var t = p; t != null; t = t.m_parent)
				if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make " + name + " a child of itself or of its own child."); return; }
			bool was = Engine.Running(go);
			Vector3 world = position, scale = Lossy;
			m_parent?.children.RemoveAll(c => ReferenceEquals(c, this));
			m_parent = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
				localScale = p == null ? scale : Vector3.Divide(scale, p.Lossy);
			}
			Engine.Changed(go, was);
		}

		public int childCount => children.Count;
		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) => children[index];

		// Direct children by name (inactive ones too); "a/b" walks down as in Unity.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set { if (m_enabled == value) return; m_enabled = value; if (this is MonoBehaviour mb) Engine.EnabledChanged(mb); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;
		internal Messages msgs;

		internal override void ResetCopy() { base.ResetCopy(); awoken = started = onEnabled = false; }

		public Coroutine StartCoroutine(IEnumerator routine) => Scheduler.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.FindMethod(GetType(), methodName, 0);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			// On an inactive object Unity logs an error and starts nothing. This stub logs nothing
			// and hands the name, with no routine, to Scheduler.
			if (!Engine.Running(go)) return Scheduler.Start(this, null, methodName);
			return Engine.Call(this, m) is IEnumerator r ? Scheduler.Start(this, r, methodName) : null;
		}
		public void StopCoroutine(string methodName) => Scheduler.Stop(c => ReferenceEquals(c.owner, this) && c.method == methodName);
		public void StopCoroutine(IEnumerator routine) => Scheduler.Stop(c => ReferenceEquals(c.owner, this) && ReferenceEquals(c.root, routine));
		public void StopCoroutine(Coroutine routine) => Scheduler.Stop(c => ReferenceEquals(c.owner, this) && ReferenceEquals(c, routine));
		public void StopAllCoroutines() => Scheduler.Stop(c => ReferenceEquals(c.owner, this));

		public void Invoke(string methodName, float time) => Scheduler.invokes.Add(new Scheduler.Invocation { owner = this, name = methodName, at = Time.now + time });
		public void CancelInvoke(string methodName) => Scheduler.CancelInvokes(this, methodName);
	}

	// The messages Unity sends to a MonoBehaviour type, found once by reflection (public or not, declared on the type or a base).
	internal sealed class Messages
	{
		internal readonly MethodInfo Awake, OnEnable, OnDisable, Start, Update, LateUpdate, FixedUpdate, OnDestroy, Focus, Pause, Quit;
		internal Messages(Type t)
		{
			Awake = Engine.FindMethod(t, "Awake", 0); OnEnable = Engine.FindMethod(t, "OnEnable", 0); OnDisable = Engine.FindMethod(t, "OnDisable", 0);
			Start = Engine.FindMethod(t, "Start", 0); Update = Engine.FindMethod(t, "Update", 0); LateUpdate = Engine.FindMethod(t, "LateUpdate", 0);
			FixedUpdate = Engine.FindMethod(t, "FixedUpdate", 0); OnDestroy = Engine.FindMethod(t, "OnDestroy", 0);
			Focus = Engine.FindMethod(t, "OnApplicationFocus", 1); Pause = Engine.FindMethod(t, "OnApplicationPause", 1); Quit = Engine.FindMethod(t, "OnApplicationQuit", 0);
		}
	}

	// The engine's own bookkeeping: every GameObject and MonoBehaviour, activation and destruction.
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static bool loading; // a scene is being built: Awake/OnEnable wait until it is complete, as in Unity
		static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

		internal static Messages M(MonoBehaviour mb)
		{
			if (mb.msgs != null) return mb.msgs;
			var t = mb.GetType();
			if (!cache.TryGetValue(t, out var m)) cache[t] = m = new Messages(t);
			return mb.msgs = m;
		}

		internal static MethodInfo FindMethod(Type t, string name, int argc)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) return m;
			return null;
		}

		// Calls a script method; an exception is written to standard error as Unity does and does not stop the caller.
		internal static object Call(object target, MethodInfo m, params object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(target, args.Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (Exception e) { Report(e); }
			return null;
		}

		internal static void Report(Exception e)
		{
			PlayerLoop.Exceptions.Add(e);
			Debug.LogException(e);
		}

		internal static GameObject Root(GameObject go)
		{
			var t = go.transform;
			while (t.m_parent != null) t = t.m_parent;
			return t.go;
		}

		// Active in the hierarchy of a live scene (not a prefab, not destroyed).
		internal static bool Running(GameObject go)
		{
			for (var t = go.transform; ; t = t.m_parent)
			{
				if (!t.go.self) return false;
				if (t.m_parent == null) return !t.go.asset && !t.go.destroyed;
			}
		}

		internal static bool Runs(MonoBehaviour b) => !b.destroyed && b.m_enabled && b.awoken && Running(b.go);

		internal static void Attach(GameObject go, Component c)
		{
			c.go = go;
			go.components.Add(c);
			if (c is MonoBehaviour mb) behaviours.Add(mb);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			// Only the first type of each RequireComponent is added here; Unity also adds the
			// second and third types the attribute can name.
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && !go.components.Exists(c => r.m_Type0.IsInstanceOfType(c))) AddComponent(go, r.m_Type0);
			var comp = (Component)Activator.CreateInstance(type, true);
			Serialized(comp, 0);
			Attach(go, comp);
			if (comp is MonoBehaviour mb && !loading && Running(go)) Wake(mb);
			return comp;
		}

		// As Unity's serializer leaves them on a new component: serialized strings, lists, arrays and [Serializable] objects
		// are never null (empty instead).
		static void Serialized(object target, int depth)
		{
			if (depth > 3) return;
			for (var type = target.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				object v = null;
				if (t == typeof(string)) v = "";
				else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
				else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					v = Activator.CreateInstance(t);
					Serialized(v, depth + 1);
				}
				if (v != null) f.SetValue(target, v);
			}
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, M(mb).Awake); }
			if (mb.m_enabled && !mb.onEnabled && !mb.destroyed && Running(mb.go)) { mb.onEnabled = true; Call(mb, M(mb).OnEnable); }
		}

		internal static void Changed(GameObject go, bool was)
		{
			bool now = Running(go);
			if (!was && now) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		// go has become active: Awake (first time) and OnEnable down its active subtree.
		internal static void Activate(GameObject go)
		{
			if (loading || !Running(go)) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) { if (!Running(go)) return; Wake(mb); }
			foreach (var t in go.transform.children.ToArray()) if (t.go.self) Activate(t.go);
		}

		// go has become inactive: OnDisable down the subtree that was active, and its coroutines stop.
		internal static void Deactivate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					Scheduler.StopAll(mb, false);
					if (mb.onEnabled) { mb.onEnabled = false; Call(mb, M(mb).OnDisable); }
				}
			foreach (var t in go.transform.children.ToArray()) if (t.go.self) Deactivate(t.go);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.awoken || mb.destroyed || !Running(mb.go)) return;
			if (mb.m_enabled && !mb.onEnabled) { mb.onEnabled = true; Call(mb, M(mb).OnEnable); }
			else if (!mb.m_enabled && mb.onEnabled) { mb.onEnabled = false; Call(mb, M(mb).OnDisable); }
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj != null) doomed.Add((obj, Time.now + t));
		}

		// End of frame: destroy what is due (what OnDestroy destroys in turn too).
		internal static void DestroyDue()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				var due = doomed.FindAll(d => Time.Reached(d.at));
				if (due.Count == 0) break;
				doomed.RemoveAll(d => Time.Reached(d.at));
				foreach (var d in due) DestroyNow(d.obj);
			}
			Compact();
		}

		internal static bool dirty; // something was destroyed since the last Compact

		internal static void Compact()
		{
			if (!dirty) return;
			dirty = false;
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject go) { DestroyTree(go); return; }
			if (o is Transform) { Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead."); return; }
			if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					Scheduler.StopAll(mb, true);
					if (mb.onEnabled) { mb.onEnabled = false; Call(mb, M(mb).OnDisable); }
					if (mb.awoken) Call(mb, M(mb).OnDestroy);
				}
				c.go.components.RemoveAll(x => ReferenceEquals(x, c));
			}
			o.destroyed = dirty = true;
		}

		static void DestroyTree(GameObject go)
		{
			if (Running(go)) Deactivate(go);
			Each(go, g => { foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb) { Scheduler.StopAll(mb, true); if (mb.awoken) Call(mb, M(mb).OnDestroy); } });
			go.transform.m_parent?.children.RemoveAll(c => ReferenceEquals(c, go.transform));
			go.transform.m_parent = null;
			Each(go, g => { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; });
			dirty = true;
		}

		static void Each(GameObject go, Action<GameObject> a)
		{
			a(go);
			foreach (var t in go.transform.children.ToArray()) Each(t.go, a);
		}

		// Scene change: the previous scene's objects go (but those kept through loads), then the builder makes the new one.
		internal static void LoadNow(string name)
		{
			if (!scenes.TryGetValue(name ?? "", out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			PlayerLoop.Unloading();
			foreach (var go in objects.ToArray())
				if (!go.destroyed && !go.asset && !go.keep && go.transform.m_parent == null) DestroyTree(go);
			Compact();
			PlayerLoop.LoadedScene = name;
			Time.levelStart = Time.now;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (var go in objects.ToArray()) if (!go.destroyed && go.transform.m_parent == null) Activate(go);
		}

		internal static List<Object> FindAll(Type type, bool first)
		{
			var r = new List<Object>();
			foreach (var go in objects)
			{
				if (go.destroyed || !Running(go)) continue;
				if (type.IsInstanceOfType(go)) { r.Add(go); if (first) return r; }
				foreach (var c in go.components) if (type.IsInstanceOfType(c)) { r.Add(c); if (first) return r; }
			}
			return r;
		}

		internal static void Collect<T>(GameObject go, bool inactive, List<T> r)
		{
			foreach (var c in go.components) if (c is T t) r.Add(t);
			foreach (var ch in go.transform.children) if (inactive || ch.go.self) Collect(ch.go, inactive, r);
		}

		internal static GameObject FindActive(GameObject go, string path)
		{
			if (PathMatches(go.transform, path)) return go;
			foreach (var ch in go.transform.children)
				if (ch.go.self) { var f = FindActive(ch.go, path); if (f != null) return f; }
			return null;
		}

		static bool PathMatches(Transform t, string path)
		{
			var parts = path.Split('/');
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (parts[i].Length == 0) return i == 0 && i < parts.Length - 1 && t == null;
				if (ReferenceEquals(t, null) || t.name != parts[i]) return false;
				t = t.m_parent;
			}
			return true;
		}

		// Instantiate: copies the GameObject tree with its components (field by field), re-pointing references into the
		// copied tree to the copies; arrays, lists and [Serializable] objects of the game are copied, as Unity's serialization does.
		internal static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			// A plain Object outside any GameObject is copied member by member here, so its lists,
			// arrays and referenced objects stay shared with the original, whereas Unity clones
			// its serialized fields.
			if (src == null) { var copy = original.ShallowCopy(); copy.destroyed = false; return copy; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<Component>();
			var clone = CopyTree(src, null, map, made);
			clone.name = src.name + "(Clone)";
			foreach (var c in made) FixFields(c, map);
			Activate(clone);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> made)
		{
			var go = new GameObject(src.name) { tag = src.tag, hideFlags = src.hideFlags };
			go.self = src.self;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			if (parent != null) { go.transform.m_parent = parent; parent.children.Add(go.transform); }
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)c.ShallowCopy();
				n.ResetCopy();
				Attach(go, n);
				map[c] = n;
				made.Add(n);
			}
			foreach (var t in src.transform.children) CopyTree(t.go, go.transform, map, made);
			return go;
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static void FixFields(object obj, Dictionary<object, object> map)
		{
			for (var t = obj.GetType(); t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsValueType) continue;
					var v = f.GetValue(obj);
					var n = CopyValue(v, map);
					if (!ReferenceEquals(v, n)) f.SetValue(obj, n);
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out var done)) return done;
			var t = v.GetType();
			if (v is Object || v is string || v is Delegate || t.IsValueType) return v;
			if (v is Array a && t.GetArrayRank() == 1)
			{
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (var e in (IList)v) n.Add(CopyValue(e, map));
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && t.Assembly != typeof(Object).Assembly)
			{
				var n = memberwiseClone.Invoke(v, null);
				map[v] = n;
				FixFields(n, map);
				return n;
			}
			return v;
		}
	}
}
