// Stand-in for NGUI's UIToggle: holds its checked state; a click flips it.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool value;

	void OnClick()
	{
		value = !value;
	}
}
