/*
 * On release, a drag longer than 20 units sends its drag vector to the player's Ram; shorter
 * touches do nothing.
 */
using UnityEngine;

public class RamSwipePad : MonoBehaviour {

	public  void OnPress (bool isDown)
	{
		if(isDown)
		{
			
		}else
		{
			if(UICamera.currentTouch.totalDelta.magnitude > 20f)
			{
				GameObject.FindGameObjectWithTag(Tags.Player).GetComponent<GoatControls>()
				.Ram(UICamera.currentTouch.totalDelta);
			}
		}
	}
}
