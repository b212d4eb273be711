/*
 * Forwards NGUI press events to onDown and onRelease. On press it turns the touch into viewport
 * coordinates, spawns the particle effect there (not on low-end devices), and in tutorials moves
 * and replays the indicator there.
 */
using UnityEngine;
using System.Collections.Generic;

public class HoldButton : MonoBehaviour
{
	public TweenAlpha indicator;
	/// <summary>
	/// The function will be called on click event
	/// </summary>
	/// 
	public List<EventDelegate> onDown = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public GameObject particleEffect;
	/// <summary>
	/// when click on the button
	/// </summary>
	public void OnPress (bool isDown)
	{
		if(isDown)
		{
			EventDelegate.Execute (onDown);
			
			Vector2 uvCoord = UICamera.lastTouchPosition;
			// Dividing by the screen size maps pixels to 0..1: a touch at (540, 960) on a
			// 1080x1920 screen gives (0.5, 0.5).
			uvCoord.x = Mathf.Clamp01(uvCoord.x/Screen.width);
			uvCoord.y = Mathf.Clamp01(uvCoord.y/Screen.height);
			if(particleEffect!= null && !GoatGameController.isLowDevice) 
			{
				GameObject go = NGUITools.AddChild(this.gameObject, particleEffect);
				go.transform.position = UICamera.mainCamera.ViewportToWorldPoint(uvCoord);
				go.transform.localScale = new Vector3(1,1,1);
			}
			if(indicator!=null && CampaignManager.GetInstance().CurrentGoal.IsTutorial)
			{
				indicator.gameObject.transform.position = UICamera.mainCamera.ViewportToWorldPoint(uvCoord);
				indicator.ResetToBeginning();
				indicator.PlayForward();
			}
		}else
		{
			
			EventDelegate.Execute (onRelease);
		}
		
	}
}
