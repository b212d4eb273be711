// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition): animate over real time while enabled.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	float dir = 1f;

	void Update()
	{
		// Progress here is linear, with no delay, easing curve, loop or ping-pong style. NGUI's
		// UITweener offers all of these.
		factor = duration > 0f ? Mathf.Clamp01(factor + dir * RealTime.deltaTime / duration) : (dir > 0f ? 1f : 0f);
		OnUpdate(factor);
		if (factor == (dir > 0f ? 1f : 0f)) enabled = false;
	}

	public void PlayForward()
	{
		dir = 1f;
		enabled = true;
	}

	public void PlayReverse()
	{
		dir = -1f;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = dir > 0f ? 0f : 1f;
		OnUpdate(factor);
	}

	protected abstract void OnUpdate(float f);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = from + (to - from) * f;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f)
	{
		transform.localPosition = f == 1f ? to : from + (to - from) * f;
	}
}
