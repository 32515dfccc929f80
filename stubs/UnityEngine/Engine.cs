// Stand-in for the engine's player loop: the scene's objects, their messages in the engine's order, coroutines, Invoke, Destroy, Instantiate and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// The level table that the host fills: the build order of level names and the code that builds each.
		public static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		public static Action<string> output = Console.WriteLine;
		public static bool quiet;
		public static readonly float frameStep = 0.02f;
		// An asynchronous load takes this long (real time) to reach 0.9, as a real load takes a while.
		public static readonly float asyncLoadSeconds = 2f;
		internal static int prefabDepth;

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Component> toAwake = new List<Component>();
		static int deferDepth;
		static readonly HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static AsyncOperation pendingLoad;
		static float fixedTime;

		public static void Print(string line) { if (!quiet) output(line); }
		public static string PathOf(GameObject g)
		{
			string p = g.name;
			for (Transform t = g.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}
		internal static void Register(GameObject g) { scene.Add(g); }
		public static IEnumerable<GameObject> All() { return scene.Where(g => !g.destroyed).ToList(); }
		internal static IEnumerable<Object> FindObjects(Type t)
		{
			if (typeof(GameObject) == t) return All().Where(g => g.activeInHierarchy).Cast<Object>();
			return All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c) && !c.destroyed).Cast<Object>();
		}
		internal static IEnumerable<GameObject> Tree(GameObject g, bool includeInactive)
		{
			if (!includeInactive && !g.activeInHierarchy) yield break;
			yield return g;
			foreach (Transform c in g.transform.children.ToList())
				foreach (GameObject d in Tree(c.gameObject, includeInactive)) yield return d;
		}
		public static GameObject Find(string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			foreach (GameObject g in All())
			{
				if (g.name != parts[0] || (path.StartsWith("/") || parts.Length > 1) && g.transform.parent != null) continue;
				Transform t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		// Finds by path whether active or not: the host's way to reach an object.
		public static GameObject FindAny(string path)
		{
			string[] parts = path.Split('/');
			foreach (GameObject g in All().Where(g => g.name == parts[0] && (parts.Length == 1 || g.transform.parent == null)))
			{
				Transform t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null) return t.gameObject;
			}
			return All().FirstOrDefault(g => PathOf(g).EndsWith("/" + path));
		}

		// Prefabs: objects built between BeginPrefab and EndPrefab stay out of the scene and get no messages.
		public static void BeginPrefab() { prefabDepth++; }
		public static void EndPrefab() { prefabDepth--; }
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			BeginPrefab();
			try { GameObject g = new GameObject(name); build(g); return g; }
			finally { EndPrefab(); }
		}

		// ---- messages ----
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo Method(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type b = t; b != null && m == null; b = b.BaseType)
				m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[key] = m;
		}
		internal static object Invoke(Component c, string name, object arg)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				return m.Invoke(c, ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
		// Calls a message on one script and runs a coroutine it returns, as the engine does.
		internal static void Call(Component c, string name, object arg = null)
		{
			object r = Invoke(c, name, arg);
			if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
		}
		internal static void Send(GameObject g, string name, object arg, SendMessageOptions o, bool down)
		{
			bool any = false;
			// As in the engine, no message reaches an inactive object.
			foreach (GameObject t in Tree(g, false).Take(down ? int.MaxValue : 1).ToList())
				foreach (Component c in t.components.ToList())
					if (c is MonoBehaviour && !c.destroyed && Method(c.GetType(), name) != null) { any = true; Call(c, name, arg); }
			if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver! (" + PathOf(g) + ")");
		}

		// ---- life cycle ----
		internal static void Added(Component c)
		{
			if (c.gameObject.isPrefab) return;
			if (deferDepth > 0) toAwake.Add(c); else Wake(c);
		}
		static void Wake(Component c)
		{
			if (c.destroyed || !c.gameObject.activeInHierarchy || awoken.Contains(c)) return;
			awoken.Add(c);
			Call(c, "Awake");
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledFlag && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
		}
		// The object itself and the descendants that are active under it: the ones whose active state in the hierarchy changed.
		static IEnumerable<GameObject> Lit(GameObject g)
		{
			yield return g;
			foreach (Transform c in g.transform.children.ToList())
				if (c.gameObject.activeSelf) foreach (GameObject d in Lit(c.gameObject)) yield return d;
		}
		internal static void ActiveChanged(GameObject g, bool active)
		{
			foreach (GameObject t in Lit(g).ToList())
				foreach (Component c in t.components.ToList())
				{
					if (active)
					{
						if (!awoken.Contains(c)) { if (deferDepth > 0) toAwake.Add(c); else Wake(c); }
						else if (c is Behaviour && ((Behaviour)c).enabledFlag) Call(c, "OnEnable");
					}
					else if (awoken.Contains(c))
					{
						if (c is Behaviour && ((Behaviour)c).enabledFlag) Call(c, "OnDisable");
						if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null);
					}
				}
		}
		internal static void EnabledChanged(Behaviour b, bool on)
		{
			if (!awoken.Contains(b)) { Wake(b); return; }
			Call(b, on ? "OnEnable" : "OnDisable");
		}
		static void Defer() { deferDepth++; }
		static void Flush()
		{
			if (--deferDepth > 0) return;
			while (toAwake.Count > 0)
			{
				List<Component> list = toAwake.ToList();
				toAwake.Clear();
				foreach (Component c in list) Wake(c);
			}
		}

		internal static void Destroy(Object o, float t) { if (o != null) toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (GameObject d in Tree(g, true).Reverse().ToList())
				{
					foreach (Component c in d.components.ToList()) DestroyNow(c);
					d.destroyed = true;
					scene.Remove(d);
				}
				if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
				return;
			}
			Component comp = (Component)o;
			if (awoken.Contains(comp) && comp.gameObject.activeInHierarchy && comp is Behaviour && ((Behaviour)comp).enabledFlag) Call(comp, "OnDisable");
			if (awoken.Contains(comp)) Call(comp, "OnDestroy");
			if (comp is MonoBehaviour) { StopCoroutines((MonoBehaviour)comp, null); CancelInvoke((MonoBehaviour)comp, null); }
			comp.destroyed = true;
			awoken.Remove(comp); started.Remove(comp);
			if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
		}

		// ---- Instantiate: a copy of the whole tree whose inner references point at the copies ----
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			Defer();
			GameObject copy;
			int saved = prefabDepth;
			prefabDepth = 0;
			try
			{
				copy = CloneTree(src, null, map, pairs);
				copy.name = src.name + "(Clone)";
				foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, p.Key.GetType(), map);
				if (pos.HasValue) copy.transform.position = pos.Value;
				if (rot.HasValue) copy.transform.rotation = rot.Value;
			}
			finally { prefabDepth = saved; Flush(); }
			return original is Component ? (Object)map[original] : copy;
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag; g.layer = src.layer; g.activeSelfFlag = src.activeSelfFlag;
			map[src] = g; map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
			foreach (Component c in src.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				if (c is Behaviour) ((Behaviour)n).enabledFlag = ((Behaviour)c).enabledFlag;
				g.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform t in src.transform.children) CloneTree(t.gameObject, g.transform, map, pairs);
			foreach (Component n in g.components.Where(c => !(c is Transform))) toAwake.Add(n);
			return g;
		}
		static void CopyFields(object from, object to, Type t, Dictionary<object, object> map)
		{
			for (Type b = t; b != null && b != typeof(Component) && b != typeof(Behaviour) && b != typeof(MonoBehaviour) && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					bool engine = b.Assembly == typeof(Engine).Assembly;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v, c = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
				return c;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) l.Add(CopyValue(x, map));
				return l;
			}
			if (t.IsClass && t != typeof(string) && t.IsSerializable && t.Assembly != typeof(object).Assembly)
			{
				object c = Activator.CreateInstance(t, true);
				CopyFields(v, c, t, map);
				return c;
			}
			return v;
		}

		// ---- coroutines and Invoke ----
		class Routine
		{
			public MonoBehaviour owner; public IEnumerator body; public string name; public Coroutine handle;
			public object wait; public float until; public bool running = true;
		}
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			Coroutine handle = new Coroutine();
			if (body == null) { handle.done = true; return handle; }
			Routine r = new Routine { owner = owner, body = body, name = name, handle = handle };
			routines.Add(r);
			Step(r);
			return handle;
		}
		static void Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { r.running = false; r.handle.done = true; routines.Remove(r); return; }
			r.wait = r.body.Current;
			WaitForSeconds w = r.wait as WaitForSeconds;
			if (w != null) r.until = Time.time + w.seconds;
		}
		static bool Ready(Routine r, object phase)
		{
			object w = r.wait;
			if (w is WaitForSeconds) return phase == null && Time.time >= r.until;
			if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) return w.GetType() == (phase as Type);
			if (phase != null) return false;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			// A yielded IEnumerator is not run as a nested coroutine as it is in the engine. Like
			// null or any other value, it only waits for the next routine pass after Update.
			return true;
		}
		static void RunRoutines(object phase)
		{
			foreach (Routine r in routines.ToList())
				if (r.running && routines.Contains(r) && Ready(r, phase)) Step(r);
		}
		internal static void StopCoroutines(MonoBehaviour owner, object which)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && (which == null || Equals(which, r.name) || which == r.body)).ToList())
			{
				r.running = false; r.handle.done = true; routines.Remove(r);
			}
		}
		class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }
		internal static void AddInvoke(MonoBehaviour o, string m, float t, float rate) { invokes.Add(new Invocation { owner = o, method = m, at = Time.time + t, rate = rate }); }
		internal static void CancelInvoke(MonoBehaviour o, string m) { invokes.RemoveAll(i => i.owner == o && (m == null || i.method == m)); }

		// ---- levels ----
		internal static AsyncOperation RequestLoad(object level, bool additive, bool activate)
		{
			int index = level is int ? (int)level : levels.FindIndex(l => l.Key == (string)level);
			if (index < 0 || index >= levels.Count) { Debug.LogError("Level '" + level + "' (" + level + ") couldn't be loaded because it has not been added to the build settings."); return new AsyncOperation { isDone = true }; }
			AsyncOperation op = new AsyncOperation { level = index, additive = additive, allowSceneActivation = true, progress = activate ? 0.9f : 0f };
			pendingLoad = op;
			return op;
		}
		public static void LoadNow(int index, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject g in All().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
				toDestroy.RemoveAll(p => p.Key.destroyed);
				Application.loadedLevel = index;
				Application.loadedLevelName = levels[index].Key;
				Time.levelLoadTime = Time.time;
			}
			Print("level " + levels[index].Key + " loaded");
			Defer();
			try { levels[index].Value(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { Flush(); }
			foreach (GameObject g in All().Where(g => g.activeInHierarchy).ToList())
				foreach (Component c in g.components.OfType<MonoBehaviour>().ToList())
					if (!c.destroyed && Method(c.GetType(), "OnLevelWasLoaded") != null) Call(c, "OnLevelWasLoaded", index);
		}

		// ---- the frame ----
		static IEnumerable<MonoBehaviour> Live()
		{
			return All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabledFlag && !b.destroyed && awoken.Contains(b)).ToList();
		}
		static void Each(string message, bool onlyStarted = true)
		{
			foreach (MonoBehaviour b in Live())
				if ((!onlyStarted || started.Contains(b)) && b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy && Method(b.GetType(), message) != null) Call(b, message);
		}
		public static void Frame()
		{
			// Each frame moves game time on by the fixed 0.02 s, not by measured time. With a
			// fixedDeltaTime of 0.02 this gives on average one FixedUpdate per frame, and with
			// 0.01 two.
			Time.Advance(frameStep);
			foreach (MonoBehaviour b in Live().Where(b => !started.Contains(b)))
				if (!b.destroyed && b.enabledFlag && b.gameObject.activeInHierarchy) { started.Add(b); Call(b, "Start"); }
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixedUpdate = true;
				Each("FixedUpdate");
				RunRoutines(typeof(WaitForFixedUpdate));
				Time.inFixedUpdate = false;
			}
			Each("Update");
			foreach (NavMeshAgent a in FindObjects(typeof(NavMeshAgent)).Cast<NavMeshAgent>().ToList()) a.Walk(Time.deltaTime);
			foreach (Invocation i in invokes.ToList())
			{
				if (!invokes.Contains(i) || Time.time < i.at) continue;
				if (i.owner == null) { invokes.Remove(i); continue; }
				if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
				if (i.owner.enabledFlag && i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
			}
			RunRoutines(null);
			Each("LateUpdate");
			// OnGUI runs once per frame here, whereas the engine calls it several times a frame,
			// once for each GUI event such as layout and repaint.
			GUI.BeginFrame();
			Each("OnGUI");
			GUI.EndFrame();
			RunRoutines(typeof(WaitForEndOfFrame));
			foreach (KeyValuePair<Object, float> p in toDestroy.Where(p => p.Value <= Time.time).ToList())
			{
				toDestroy.Remove(p);
				DestroyNow(p.Key);
			}
			if (pendingLoad != null)
			{
				AsyncOperation op = pendingLoad;
				// With frameStep 0.02 and asyncLoadSeconds 2, a load gains 0.9 × 0.02 / 2 = 0.009
				// per frame and reaches 0.9 after 100 frames; it then loads on the first frame
				// that finds activation allowed. A request made with activate already starts at
				// 0.9, so it loads at the end of the next Frame.
				if (!op.allowSceneActivation || op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.9f * frameStep / asyncLoadSeconds);
				else
				{
					pendingLoad = null;
					LoadNow(op.level, op.additive);
					op.progress = 1; op.isDone = true;
				}
			}
			Input.EndFrame();
		}
		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
	}

	public class YieldInstruction {}
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
	public sealed class WaitForEndOfFrame : YieldInstruction {}
	public sealed class WaitForFixedUpdate : YieldInstruction {}
	public class AsyncOperation : YieldInstruction
	{
		internal int level; internal bool additive;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation;
	}
}
