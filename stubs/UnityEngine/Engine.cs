// Stand-in for Unity's player loop and scene host, plus the host surface that drives it (Unity is not rebuilt here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
public static class Engine {
	/// <summary>
	/// Each frame advances every clock by exactly this step, scaled by timeScale for the scaled
	/// clocks. Time is therefore simulated, not read from the wall clock as in Unity.
	/// </summary>
	public static float FrameTime = 1f / 30f;
	public static List<GameObject> Objects { get; } = new List<GameObject>();
	internal class Invocation { public MonoBehaviour behaviour; public string method; public float at, repeatRate; public Action action; }
	internal const BindingFlags BF = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	internal static List<Invocation> invocations = new List<Invocation>();
	internal static List<Coroutine> coroutines = new List<Coroutine>();
	internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
	internal static string pending;
	internal static AsyncOperation op;
	static Dictionary<string, Action> levels = new Dictionary<string, Action>();
	static Dictionary<(Type, string), MethodInfo[]> ms = new Dictionary<(Type, string), MethodInfo[]>();
	static List<Object> doomed = new List<Object>();
	static List<(GameObject a, GameObject b, Action<string> meet)> touching = new List<(GameObject, GameObject, Action<string>)>();
	static bool inFrame, building;

	public static void RegisterLevel(string name, Action build) { levels[name] = build; }
	public static void LoadLevel(string name) {
		Action b;
		if (!levels.TryGetValue(name, out b)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
		foreach (var g in Objects.ToArray()) if (!g.transform.root.go.keep) Kill(g);
		Application.loadedLevelName = name;
		building = true;
		try { b(); } finally { building = false; }
		foreach (var g in Objects.ToArray()) Refresh(g, false);
	}
	public static GameObject Prefab(GameObject go) { foreach (var t in go.transform.Tree()) { t.go.prefab = true; Objects.Remove(t.go); } return go; }
	public static void RunFrames(int count) { while (count-- > 0) Frame(); }
	public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }
	public static void PressKey(KeyCode key) { next.Add(key); }
	// on: Enter now, Stay after each physics step till Exit (on false) or either object is gone or inactive
	public static void Touch(GameObject a, GameObject b, bool on, Action<string> meet) { touching.RemoveAll(t => t.a == a && t.b == b); if (on) touching.Add((a, b, meet)); meet(on ? "Enter" : "Exit"); }
	public static void Reset() {
		pending = null; op = null; inFrame = false;
		while (Objects.Count > 0) Kill(Objects[0].transform.root.go);
		invocations.Clear(); coroutines.Clear(); doomed.Clear(); touching.Clear(); keys.Clear(); next.Clear();
		Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0;
		Time.frameCount = 0; Time.timeScale = 1;
		Application.loadedLevelName = "";
		PlayerPrefs.Load();
	}

	static void Frame() {
		inFrame = true;
		var dt = FrameTime * Time.timeScale;
		Time.frameCount++; Time.deltaTime = dt; Time.time += dt;
		Time.unscaledDeltaTime = FrameTime; Time.unscaledTime += FrameTime; Time.realtimeSinceStartup += FrameTime;
		keys = next; next = new HashSet<KeyCode>();
		var bs = Objects.SelectMany(g => g.comps).OfType<MonoBehaviour>().ToArray();
		foreach (var b in bs) if (Run(b) && (b.st & 2) == 0) { b.st |= 2; Send(b, "Start"); }
		if (dt > 0) {
			// FixedUpdate and the body step run exactly once per frame, using that frame's delta.
			// Unity runs them on its own fixed timestep, zero or several times per frame.
			foreach (var b in bs) Tick(b, "FixedUpdate");
			foreach (var r in Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Rigidbody2D>().ToArray()) if (!r.dead) r.Step(dt);
			foreach (var t in touching.ToArray()) if (t.a && t.b && t.a.activeInHierarchy && t.b.activeInHierarchy) t.meet("Stay"); else touching.Remove(t);
		}
		foreach (var b in bs) Tick(b, "Update");
		foreach (var i in invocations.ToArray()) {
			if (i.at > Time.time || !invocations.Contains(i)) continue;
			if (i.repeatRate > 0) i.at += i.repeatRate; else invocations.Remove(i);
			if (i.action != null) i.action();
			else if (i.behaviour) Send(i.behaviour, i.method);
			else invocations.Remove(i);
		}
		foreach (var c in coroutines.ToArray()) {
			if (c.done) continue;
			if (!c.behaviour || !c.behaviour.go.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
			var k = c.waitingFor as Coroutine; var a = c.waitingFor as AsyncOperation;
			if (c.frame < Time.frameCount && Time.time >= c.until && (k == null || k.done) && (a == null || a.isDone)) Step(c);
		}
		foreach (var b in bs) Tick(b, "LateUpdate");
		inFrame = false;
		keys.Clear();
		foreach (var o in doomed.ToArray()) Kill(o);
		doomed.Clear();
		if (pending != null) {
			var n = pending; var a = op;
			pending = null; op = null;
			LoadLevel(n);
			if (a != null) { a.isDone = true; a.progress = 1; }
		}
	}
	static bool Run(MonoBehaviour b) { return !b.dead && (b.st & 4) != 0; }
	static void Tick(MonoBehaviour b, string n) {
		if (!Run(b)) return;
		if ((b.st & 2) == 0) { b.st |= 2; Send(b, "Start"); if (!Run(b)) return; }
		Send(b, n);
	}

	internal static void Refresh(GameObject g, bool tree) { foreach (var t in tree ? g.transform.Tree() : new[] { g.transform }) foreach (var c in t.go.comps.ToArray()) Up(c); }
	internal static void Up(Component c) {
		var b = c as MonoBehaviour;
		if ((object)b == null || b.dead || b.go.prefab || building) return;
		if ((b.st & 1) == 0) { if (!b.go.activeInHierarchy) return; b.st |= 1; Send(b, "Awake"); }
		var act = b.go.activeInHierarchy;
		var run = !b.dead && b.enabled && act;
		if (run && (b.st & 4) == 0) { b.st |= 4; Send(b, "OnEnable"); }
		else if (!run && (b.st & 4) != 0) { b.st &= ~4; Send(b, "OnDisable"); if (!act) Stop(k => (object)k.behaviour == b); }
	}

	internal static bool Send(Component c, string n, object v = null) {
		if (!(c is MonoBehaviour)) return false;
		MethodInfo[] a;
		var key = (c.GetType(), n);
		if (!ms.TryGetValue(key, out a)) {
			var l = new List<MethodInfo>();
			for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) l.AddRange(t.GetMethods(BF | BindingFlags.DeclaredOnly).Where(m => m.Name == n && m.GetParameters().Length < 2));
			ms[key] = a = l.ToArray();
		}
		foreach (var m in a) {
			var p = m.GetParameters();
			if (p.Length == 1 && (v == null ? p[0].ParameterType.IsValueType : !p[0].ParameterType.IsInstanceOfType(v))) continue;
			try { var r = m.Invoke(c, p.Length == 0 ? null : new[] { v }) as IEnumerator; if (r != null) ((MonoBehaviour)c).StartCoroutine(r); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}
		return false;
	}

	internal static void Later(float t, Action a) { invocations.Add(new Invocation { at = Time.time + t, action = a }); }
	internal static Coroutine Start(MonoBehaviour b, IEnumerator e, string n) {
		if (!b.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!"); return null; }
		var c = new Coroutine { behaviour = b, method = n };
		c.stack.Push(e);
		coroutines.Add(c);
		Step(c);
		return c;
	}
	internal static void Stop(Func<Coroutine, bool> f) { foreach (var c in coroutines.Where(f).ToArray()) { c.done = true; coroutines.Remove(c); } }
	static void Step(Coroutine c) {
		c.waitingFor = null; c.until = 0;
		while (c.stack.Count > 0 && !c.done) {
			var e = c.stack.Peek();
			bool more;
			try { more = e.MoveNext(); } catch (Exception x) { Debug.LogException(x); break; }
			if (!more) { c.stack.Pop(); continue; }
			var y = e.Current;
			if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
			// Any other yielded value, including WaitForEndOfFrame and WaitForFixedUpdate, only
			// waits for the next frame's coroutine pass. Unity resumes those at the end of the
			// same frame or after the next physics step.
			if (y is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)y).seconds; else c.waitingFor = y;
			c.frame = Time.frameCount;
			return;
		}
		c.done = true;
		coroutines.Remove(c);
	}

	internal static void Destroy(Object o) { if (!o || o is Transform) return; if (!inFrame) Kill(o); else if (!doomed.Contains(o)) doomed.Add(o); }
	internal static void Kill(Object o) {
		if (!o || o is Transform) return;
		var g = o as GameObject; var c = o as Component;
		if (g == null && c == null) { o.dead = true; return; }
		var cs = g != null ? g.transform.Tree().SelectMany(t => t.go.comps).ToList() : new List<Component> { c };
		foreach (var b in cs.OfType<MonoBehaviour>()) if ((b.st & 4) != 0) { b.st &= ~4; Send(b, "OnDisable"); }
		foreach (var b in cs.OfType<MonoBehaviour>()) { if ((b.st & 1) != 0) Send(b, "OnDestroy"); Stop(k => (object)k.behaviour == b); }
		foreach (var x in cs) x.dead = true;
		if ((object)c != null) { c.go.comps.Remove(c); return; }
		foreach (var t in g.transform.Tree()) { t.go.dead = true; Objects.Remove(t.go); }
		var p = g.transform.p;
		if ((object)p != null) p.kids.Remove(g.transform);
		g.transform.p = null;
	}

	internal static Object Clone(Object o, bool at, Vector3 pos, Quaternion rot) {
		var go = o as GameObject ?? (o is Component ? ((Component)o).go : null);
		if (go == null) { var a = o.Copy(); a.nm += "(Clone)"; return a; }
		var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		var src = go.transform.Tree().Select(t => t.go).ToList();
		foreach (var g in src) { map[g] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject)); foreach (var c in g.comps) map[c] = RuntimeHelpers.GetUninitializedObject(c.GetType()); }
		// Every field is copied, private ones included, and lists, dictionaries and [Serializable]
		// objects get fresh copies. Unity's Instantiate copies only the fields it serializes, so a
		// private field without SerializeField starts at its default there but keeps its value
		// here.
		foreach (var e in map.ToArray()) Copy(e.Key, e.Value, map);
		foreach (var g in src) {
			var n = (GameObject)map[g];
			n.prefab = n.keep = false;
			Objects.Add(n);
			foreach (var c in n.comps) c.Cloned();
		}
		var r = (GameObject)map[go];
		var rt = r.transform;
		rt.p = null;
		r.nm = go.nm + "(Clone)";
		rt.lp = at ? pos : go.transform.position;
		rt.lr = at ? rot : go.transform.rotation;
		Refresh(r, true);
		return (Object)map[o];
	}
	static void Copy(object s, object d, Dictionary<object, object> m) {
		for (var t = s.GetType(); t != typeof(object); t = t.BaseType)
			foreach (var f in t.GetFields(BF | BindingFlags.DeclaredOnly)) f.SetValue(d, Map(f.GetValue(s), m));
	}
	static object Map(object v, Dictionary<object, object> m) {
		object r;
		if (v == null || v is string) return v;
		if (m.TryGetValue(v, out r)) return r;
		var a = v as Array;
		if (a != null && a.Rank == 1) { var n = (Array)a.Clone(); for (int i = 0; i < n.Length; i++) n.SetValue(Map(a.GetValue(i), m), i); return n; }
		var t = v.GetType();
		if (t.IsClass && !(v is Object) && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false)) { var n = RuntimeHelpers.GetUninitializedObject(t); Copy(v, n, m); return n; }
		if (!t.IsGenericType) return v;
		var gt = t.GetGenericTypeDefinition();
		if (gt == typeof(List<>)) { var n = (IList)Activator.CreateInstance(t); foreach (var x in (IList)v) n.Add(Map(x, m)); return n; }
		if (gt == typeof(Dictionary<,>)) { var n = (IDictionary)Activator.CreateInstance(t); foreach (DictionaryEntry e in (IDictionary)v) n[e.Key] = Map(e.Value, m); return n; }
		return v;
	}
}
}
