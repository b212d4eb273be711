// Stand-in for NGUI's UIProgressBar: holds its fill value (0..1).
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	float v;

	public float value
	{
		get { return v; }
		set { v = Mathf.Clamp01(value); }
	}
}
