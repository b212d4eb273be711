// Stand-in for Unity's built-in components and assets (2D body, colliders, camera, animator, audio, renderers, particles); Unity is not rebuilt here.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
public class Rigidbody2D : Component {
	Vector2 v;
	bool sleep;
	public float angularVelocity, gravityScale = 1, mass = 1, drag, angularDrag;
	public bool isKinematic, fixedAngle;
	public Vector2 velocity { get { return v; } set { v = value; sleep = false; } }
	public bool IsSleeping() { return sleep; }
	public void Sleep() { sleep = true; }
	public void WakeUp() { sleep = false; }
	public void AddForce(Vector2 f, ForceMode2D m = ForceMode2D.Force) { if (!isKinematic) velocity += f * (m == ForceMode2D.Force ? Engine.FrameTime * Time.timeScale : 1) / mass; }
	internal void Step(float t) {
		if (sleep) return;
		v *= 1 / (1 + t * drag);
		transform.position += (Vector3)(v * t);
		if (!fixedAngle && angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * t, Space.World);
	}
}
public class Collider : Behaviour { public bool isTrigger; }
public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
public class Collider2D : Behaviour { public bool isTrigger; }
public class BoxCollider2D : Collider2D { public Vector2 center, size = Vector2.one; }
public class CircleCollider2D : Collider2D { public Vector2 center; public float radius = .5f; }
public struct ContactPoint2D { public Vector2 point, normal; public Collider2D collider; }
public class Collision2D {
	/// <summary>
	/// Builds one contact at the other object's position with the given normal; Unity reports the
	/// actual contact points.
	/// </summary>
	public Collision2D(GameObject g, Vector2 n) { gameObject = g; contacts = new[] { new ContactPoint2D { point = g.transform.position, normal = n, collider = g.GetComponent<Collider2D>() } }; }
	public GameObject gameObject { get; private set; }
	public ContactPoint2D[] contacts { get; private set; }
	public Transform transform { get { return gameObject.transform; } }
	public Collider2D collider { get { return gameObject.GetComponent<Collider2D>(); } }
}

public class Camera : Behaviour {
	public float orthographicSize = 5, depth;
	public float aspect { get { return (float)Screen.width / Screen.height; } }
	public static Camera main { get { return Engine.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); } }
	/// <summary>
	/// Always uses orthographic math and ignores camera rotation; Unity's Camera also handles
	/// perspective projection and rotated cameras.
	/// </summary>
	public Vector3 WorldToViewportPoint(Vector3 p) { var c = transform.position; var h = 2 * orthographicSize; return new Vector3((p.x - c.x) / (h * aspect) + .5f, (p.y - c.y) / h + .5f, p.z - c.z); }
	public Vector3 ViewportToWorldPoint(Vector3 v) { var c = transform.position; var h = 2 * orthographicSize; return new Vector3(c.x + (v.x - .5f) * h * aspect, c.y + (v.y - .5f) * h, c.z + v.z); }
}

public class Animator : Behaviour {
	Dictionary<string, object> ps = new Dictionary<string, object>();
	string state;
	public float speed = 1;
	T Get<T>(string n) { object o; return ps.TryGetValue(n, out o) && o is T ? (T)o : default(T); }
	public void SetBool(string n, bool v) { ps[n] = v; }
	public void SetFloat(string n, float v) { ps[n] = v; }
	public void SetFloat(string n, float v, float damp, float dt) { var c = Get<float>(n); ps[n] = damp > 0 ? c + (v - c) * Mathf.Clamp01(dt / damp) : v; }
	public float GetFloat(string n) { return Get<float>(n); }
	/// <summary>
	/// Only records the state name; Unity's Animator actually plays that state.
	/// </summary>
	public void Play(string s, int layer = -1, float t = 0) { state = s; }
}

public class AudioClip : Object { public float length; }
public class AudioSource : Behaviour {
	public AudioClip clip, lastOneShot;
	public float volume = 1, pitch = 1;
	public int oneShots;
	public bool isPlaying { get; private set; }
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
	public void Pause() { isPlaying = false; }
	public void PlayOneShot(AudioClip c, float v = 1) { lastOneShot = c; oneShots++; }
}

public class Texture : Object { public int width, height; }
public class Texture2D : Texture { public Texture2D() { } public Texture2D(int w, int h) { width = w; height = h; } }
public class Sprite : Object { public Texture2D texture; }
public class TextAsset : Object { public string text { get; internal set; } }
public class Material : Object {
	public Color color = Color.white;
	public Texture mainTexture;
	public Material() { }
	public Material(Material m) { nm = m.nm + " (Instance)"; color = m.color; mainTexture = m.mainTexture; }
}
public class Renderer : Behaviour {
	Material m;
	bool own;
	public string sortingLayerName = "Default";
	public int sortingOrder;
	public Material material { get { if (!own) { m = m == null ? new Material() : new Material(m); own = true; } return m; } set { m = value; own = true; } }
	internal override void Cloned() { base.Cloned(); own = false; }
}
public class MeshRenderer : Renderer { }
public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
public class ParticleRenderer : Renderer { }
public class ParticleSystemRenderer : Renderer { }
[RequireComponent(typeof(ParticleSystemRenderer))]
public class ParticleSystem : Component {
	public Color startColor = Color.white;
	public bool isPlaying { get; private set; }
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
	/// <summary>
	/// Does nothing here; Unity's ParticleSystem.Clear removes all live particles.
	/// </summary>
	public void Clear() { }
}
public class ParticleEmitter : Component { public bool emit = true; }
}
