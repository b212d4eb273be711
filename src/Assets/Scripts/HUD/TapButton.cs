/*
 * Tap handler that ignores presses while IGM_Controller reports pause. The static isHold,
 * startTime and holdTime are shared by every instance: the first press sets startTime and zeroes
 * holdTime, presses while held leave them alone, and any release clears them. Each press runs
 * onClick and places the particle effect and tutorial indicator at the touch.
 */
using UnityEngine;
using System.Collections.Generic;


public class TapButton : MonoBehaviour
{
	public TweenAlpha indicator;
	/// <summary>
	/// The function will be called on click event
	/// </summary>
	/// 
	/// 
	public static bool isHold = false;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public GameObject particleEffect;
	public static float holdTime;
	public static float startTime;
	/// <summary>
	/// when click on the button
	/// </summary>
	/// 
	public void OnPress (bool isDown)
	{
		if(IGM_Controller.isPause)
			return;
		if(isDown)
		{
			if(isHold==false){
				isHold = true;
				startTime = Time.time;
				holdTime = 0;
			}
			EventDelegate.Execute (onClick);
			Vector2 uvCoord = UICamera.lastTouchPosition;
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
		}else{
			holdTime = 0;
			isHold = false;
			
		}
		
		
		
	}
	
}
