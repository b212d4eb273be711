// Stand-in for NGUI's UICamera: the touch state the host fills in before it sends OnPress.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 totalDelta;
	}

	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -1;
	public static Vector2 lastTouchPosition;
	static Camera cam;
	static Dictionary<int, MouseOrTouch> touches = new Dictionary<int, MouseOrTouch>();

	public static Camera mainCamera
	{
		get { return cam != null ? cam : Camera.main; }
		set { cam = value; }
	}

	public static MouseOrTouch GetTouch(int id)
	{
		MouseOrTouch t;
		if (!touches.TryGetValue(id, out t)) touches[id] = t = new MouseOrTouch();
		return t;
	}
}
