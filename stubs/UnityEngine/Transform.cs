// Stand-in for Unity's Transform hierarchy (Unity is not rebuilt here).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
/// <summary>
/// Each node holds local position, rotation and scale, and world values are composed up the parent
/// chain on every read.
/// </summary>
public class Transform : Component, IEnumerable {
	internal Transform p;
	internal List<Transform> kids = new List<Transform>();
	internal Vector3 lp, ls = Vector3.one;
	internal Quaternion lr = Quaternion.identity;
	public Vector3 localPosition { get { return lp; } set { lp = value; } }
	public Vector3 localScale { get { return ls; } set { ls = value; } }
	public Vector3 position { get { return p ? p.TransformPoint(lp) : lp; } set { lp = p ? p.InverseTransformPoint(value) : value; } }
	public Quaternion rotation { get { return p ? p.rotation * lr : lr; } set { lr = p ? Quaternion.Inverse(p.rotation) * value : value; } }
	public Vector3 lossyScale { get { return p ? Vector3.Scale(p.lossyScale, ls) : ls; } }
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
	public Vector3 right { get { return rotation * Vector3.right; } }
	public Vector3 up { get { return rotation * Vector3.up; } }
	public Vector3 forward { get { return rotation * Vector3.forward; } }
	public Transform parent { get { return p; } set { SetParent(value); } }
	public Transform root { get { return p ? p.root : this; } }
	public int childCount { get { return kids.Count; } }
	public Transform GetChild(int i) { return kids[i]; }
	public IEnumerator GetEnumerator() { return kids.ToList().GetEnumerator(); }
	internal IEnumerable<Transform> Tree() { yield return this; foreach (var k in kids.ToArray()) foreach (var t in k.Tree()) yield return t; }
	/// <summary>
	/// Nothing stops parenting a transform under itself or a descendant, which Unity refuses.
	/// </summary>
	public void SetParent(Transform v, bool stay = true) {
		Vector3 wp = position, ws = lossyScale; var wr = rotation;
		if (p) p.kids.Remove(this);
		p = v;
		if (v) v.kids.Add(this);
		if (stay) { position = wp; rotation = wr; ls = v ? Vector3.Scale(ws, Reciprocal(v.lossyScale)) : ws; }
		if (v && v.go.prefab) Engine.Prefab(go); else Engine.Refresh(go, true);
	}
	static float Reciprocal(float f) { return f == 0 ? 0 : 1 / f; }
	static Vector3 Reciprocal(Vector3 v) { return new Vector3(Reciprocal(v.x), Reciprocal(v.y), Reciprocal(v.z)); }
	public Vector3 TransformPoint(Vector3 v) { v = lp + lr * Vector3.Scale(ls, v); return p ? p.TransformPoint(v) : v; }
	public Vector3 InverseTransformPoint(Vector3 v) { if (p) v = p.InverseTransformPoint(v); return Vector3.Scale(Quaternion.Inverse(lr) * (v - lp), Reciprocal(ls)); }
	public void Translate(Vector3 v, Space s = Space.Self) { position += s == Space.Self ? rotation * v : v; }
	public void Translate(float x, float y, float z, Space s = Space.Self) { Translate(new Vector3(x, y, z), s); }
	public void Rotate(Vector3 e, Space s = Space.Self) { var q = Quaternion.Euler(e); if (s == Space.Self) lr = lr * q; else rotation = q * rotation; }
	public void Rotate(float x, float y, float z, Space s = Space.Self) { Rotate(new Vector3(x, y, z), s); }
}
}
