// Stand-in for NGUI's NGUITools: adding children and playing UI sounds.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// Plays nothing and returns null. NGUI plays the clip.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip)
	{
		return null;
	}
}
