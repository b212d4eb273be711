// Stand-in for NGUI's UIButton: enabled state, colours and click delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
	public Color disabledColor = Color.grey;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	/// <summary>
	/// Alone decides isEnabled; NGUI's UIButton also checks its collider.
	/// </summary>
	bool on = true;

	public bool isEnabled
	{
		get { return on; }
		set
		{
			on = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = on ? defaultColor : disabledColor;
		}
	}

	void OnClick()
	{
		if (on) EventDelegate.Execute(onClick);
	}
}
