// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour); Unity is not rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
/// <summary>
/// Destroyed objects compare equal to null and convert to false, and each new GameObject registers
/// itself in Engine.Objects with a Transform as its first component.
/// </summary>
public class Object {
	internal bool dead;
	internal string nm = "";
	public virtual string name { get { return nm; } set { nm = value; } }
	static bool IsGone(Object o) { return (object)o == null || o.dead; }
	public static bool operator ==(Object a, Object b) { return IsGone(a) ? IsGone(b) : !IsGone(b) && (object)a == (object)b; }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public static implicit operator bool(Object o) { return !IsGone(o); }
	public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && dead; }
	public override int GetHashCode() { return base.GetHashCode(); }
	public override string ToString() { return name + " (" + GetType().Name + ")"; }
	internal Object Copy() { return (Object)MemberwiseClone(); }
	public static Object Instantiate(Object o) { return Engine.Clone(o, false, Vector3.zero, Quaternion.identity); }
	public static T Instantiate<T>(T o) where T : Object { return (T)Instantiate((Object)o); }
	public static Object Instantiate(Object o, Vector3 p, Quaternion r) { return Engine.Clone(o, true, p, r); }
	public static void Destroy(Object o) { Engine.Destroy(o); }
	public static void Destroy(Object o, float t) { Engine.Later(t, () => Engine.Destroy(o)); }
	public static void DontDestroyOnLoad(Object o) { (o as GameObject ?? ((Component)o).go).keep = true; }
}

public sealed class GameObject : Object {
	internal List<Component> comps = new List<Component>();
	internal bool prefab, keep, act = true;
	public string tag = "Untagged";
	public int layer;
	public GameObject() : this("New Game Object") { }
	public GameObject(string n, params Type[] ts) {
		nm = n;
		comps.Add(new Transform { go = this });
		Engine.Objects.Add(this);
		foreach (var t in ts) AddComponent(t);
	}
	public Transform transform { get { return (Transform)comps[0]; } }
	public GameObject gameObject { get { return this; } }
	public bool activeSelf { get { return act; } }
	public bool activeInHierarchy { get { var p = transform.p; return act && ((object)p == null || p.go.activeInHierarchy); } }
	public void SetActive(bool v) { if (act != v) { act = v; Engine.Refresh(this, true); } }
	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent(Type t) {
		foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true)) if (GetComponent(r.t) == null) AddComponent(r.t);
		var c = (Component)Activator.CreateInstance(t);
		c.go = this;
		comps.Add(c);
		Engine.Up(c);
		return c;
	}
	public Component GetComponent(Type t) { foreach (var c in comps) if (t.IsInstanceOfType(c)) return c; return null; }
	public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
	public T[] GetComponents<T>() where T : Component { return comps.OfType<T>().ToArray(); }
	public T[] GetComponentsInChildren<T>(bool all = false) where T : Component { return transform.Tree().Where(t => all || t.go.activeInHierarchy).SelectMany(t => t.go.comps.OfType<T>()).ToArray(); }
	public T GetComponentInChildren<T>(bool all = false) where T : Component { return GetComponentsInChildren<T>(all).FirstOrDefault(); }
	/// <summary>
	/// The options argument is ignored, so a message with no receiver passes silently, whereas
	/// Unity logs an error under the default RequireReceiver.
	/// </summary>
	public void SendMessage(string m, object v = null, SendMessageOptions o = 0) { if (activeInHierarchy) foreach (var c in comps.ToArray()) Engine.Send(c, m, v); }
	public void SendMessage(string m, SendMessageOptions o) { SendMessage(m, null, o); }
	/// <summary>
	/// Only an exact name match is tried, while Unity also accepts a slash-separated path that
	/// walks down the hierarchy.
	/// </summary>
	public static GameObject Find(string n) { return Engine.Objects.FirstOrDefault(g => g.nm == n && g.activeInHierarchy); }
	/// <summary>
	/// A tag that is not defined just gives null here, unlike Unity, which throws.
	/// </summary>
	public static GameObject FindGameObjectWithTag(string t) { return Engine.Objects.FirstOrDefault(g => g.tag == t && g.activeInHierarchy); }
	public static GameObject[] FindGameObjectsWithTag(string t) { return Engine.Objects.Where(g => g.tag == t && g.activeInHierarchy).ToArray(); }
	public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
	public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
}

public class Component : Object {
	internal GameObject go;
	internal int st;
	internal virtual void Cloned() { st = 0; }
	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go.transform; } }
	public override string name { get { return go.nm; } set { go.nm = value; } }
	public string tag { get { return go.tag; } set { go.tag = value; } }
	public Component GetComponent(Type t) { return go.GetComponent(t); }
	public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
	public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
	public T GetComponentInChildren<T>(bool all = false) where T : Component { return go.GetComponentInChildren<T>(all); }
	public T[] GetComponentsInChildren<T>(bool all = false) where T : Component { return go.GetComponentsInChildren<T>(all); }
	public void SendMessage(string m, object v = null, SendMessageOptions o = 0) { go.SendMessage(m, v, o); }
	public void SendMessage(string m, SendMessageOptions o) { go.SendMessage(m, null, o); }
	public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
	public Collider collider { get { return go.collider; } }
	public Collider2D collider2D { get { return go.collider2D; } }
	public Renderer renderer { get { return go.renderer; } }
	public ParticleSystem particleSystem { get { return go.particleSystem; } }
	public AudioSource audio { get { return go.audio; } }
	public Camera camera { get { return go.camera; } }
}

public class Behaviour : Component {
	bool en = true;
	public bool enabled { get { return en; } set { if (en != value) { en = value; Engine.Up(this); } } }
}

public class MonoBehaviour : Behaviour {
	public void Invoke(string m, float t) { Engine.invocations.Add(new Engine.Invocation { behaviour = this, method = m, at = Time.time + t }); }
	public void InvokeRepeating(string m, float t, float r) { Engine.invocations.Add(new Engine.Invocation { behaviour = this, method = m, at = Time.time + t, repeatRate = r }); }
	public void CancelInvoke() { Engine.invocations.RemoveAll(i => (object)i.behaviour == this); }
	public void CancelInvoke(string m) { Engine.invocations.RemoveAll(i => (object)i.behaviour == this && i.method == m); }
	public bool IsInvoking() { return Engine.invocations.Any(i => (object)i.behaviour == this); }
	public bool IsInvoking(string m) { return Engine.invocations.Any(i => (object)i.behaviour == this && i.method == m); }
	public Coroutine StartCoroutine(IEnumerator e) { return Engine.Start(this, e, null); }
	public Coroutine StartCoroutine(string m, object v = null) {
		var mi = GetType().GetMethod(m, Engine.BF);
		return Engine.Start(this, (IEnumerator)mi.Invoke(this, mi.GetParameters().Length == 0 ? null : new[] { v }), m);
	}
	public void StopCoroutine(string m) { Engine.Stop(c => (object)c.behaviour == this && c.method == m); }
	public void StopCoroutine(IEnumerator e) { Engine.Stop(c => c.stack.Count > 0 && c.stack.Last() == e); }
	public void StopCoroutine(Coroutine k) { Engine.Stop(c => c == k); }
}
}
