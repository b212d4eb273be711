/*
 * Turns a press and swipe on this object's collider into a ram or jump choice, which it publishes
 * through static flags and the onClick delegates. OnPress starts a hold and records the start
 * position, touch id and time. Update then follows that touch every frame, and whichever of Update
 * or the release first sees the swipe pass minActivatePerc decides the action. After a ram,
 * sentRam keeps measuring the swipe length to scale the ram strength sent to GoatControls, and it
 * tints the particle effect between the two ram colours. When swipe control is off, the control
 * buttons get their colliders back and the hold state is reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragControllrer : MonoBehaviour {
	/// <summary>
	/// Particle effect that follows the touch; its start colour shows the current ram strength.
	/// </summary>
	public ParticleSystem effect;
	
	public List<EventDelegate> onClick = new List<EventDelegate>();
	
	/// <summary>
	/// Swipe length, as a fraction of screen width, that a swipe must exceed to count.
	/// </summary>
	public float minActivatePerc = 0.1f;
	
	/// <summary>
	/// Fraction of screen width at which ram strength reaches 1; for example, a 1000 px wide screen
	/// and a 200 px swipe give 200/1000/0.4 = 0.5.
	/// </summary>
	public float maxActivatePerc = 0.4f;
	
	public Color minRamColor;
	public Color maxRamColor;
	
	/// <summary>
	/// Bound on the normalized swipe's y: with x &gt; 0 and |y| below it the swipe is a ram, and
	/// with y above it the swipe is a jump.
	/// </summary>
	public float yThreshold = 0.8f;
	
	public static Vector2 pressPos = new Vector2();
	public static Vector2 releasePos = new Vector2();
	
	public static bool isDragControl = false;
	
	public static bool goatRam = false;
	public static bool goatJump = true;
	public static bool isHold = false;
	public static int touchId = -1;
	public static float holdTime = 0;
	public static float startTime = 0;
	
	private bool sentRam = false;
	
	private Vector3 currentSwipe = new Vector3();
	
	void Start () {
		isDragControl = PlayerData.SwipeOn() ? true : false;
	}
	
	void Update () {
		// Runs every frame so that only one input scheme, either this swipe area or the control
		// buttons, has live colliders.
		if(isDragControl){
			foreach(GameObject g in GameObject.FindGameObjectsWithTag(Tags.ControlButton)){
				g.collider.enabled = false;
			}
			gameObject.collider.enabled = true;
		}else{
			foreach(GameObject g in GameObject.FindGameObjectsWithTag(Tags.ControlButton)){
				g.collider.enabled = true;
			}
			gameObject.collider.enabled = false;
			
			isHold = false;
			sentRam = false;
			effect.Stop();
			
			return;
		}
		
		// Moves the effect to the last touch, converted to clamped 0..1 viewport coordinates and
		// then to world space.
		if(effect.isPlaying){
			Vector2 p = UICamera.lastTouchPosition;
			p.x = Mathf.Clamp01(p.x/Screen.width);
			p.y = Mathf.Clamp01(p.y/Screen.height);
			effect.transform.position = UICamera.mainCamera.ViewportToWorldPoint(p);
		}
		
		if(isHold){
			// Looks up the touch by the id that OnPress stored.
			UICamera.MouseOrTouch touch = UICamera.GetTouch(touchId);
			
			if(!effect.isPlaying){
				Vector2 p = touch.pos;
				p.x = Mathf.Clamp01(p.x/Screen.width);
				p.y = Mathf.Clamp01(p.y/Screen.height);
				effect.transform.position = UICamera.mainCamera.ViewportToWorldPoint(p);
				effect.startColor = minRamColor;
				effect.Clear();
				// Starts the effect on the first held frame, because OnPress only clears it.
				effect.Play();
			}
			
			if(touch != null){
				Vector2 currentPos = touch.pos;
				
				currentSwipe = new Vector2(currentPos.x - pressPos.x, currentPos.y - pressPos.y);
				
				// On a 1000 px wide screen with minActivatePerc at 0.1, the swipe must be longer
				// than 100 px.
				if(currentSwipe.magnitude / Screen.width > minActivatePerc){
					currentSwipe.Normalize();
					holdTime = Time.time - startTime;
					// Left or downward swipes past the threshold match neither branch, so the hold
					// continues.
					if(currentSwipe.x > 0 && currentSwipe.y > -yThreshold && currentSwipe.y < yThreshold){
						goatRam = true;
						goatJump = false;
						isHold = false;
						sentRam = true;
						
						EventDelegate.Execute(onClick);
					}else if(currentSwipe.y > yThreshold){
						goatRam = false;
						goatJump = true;
						isHold = false;
						effect.Stop();
						EventDelegate.Execute(onClick);
					}
				}
			}else{
				// If the touch is gone, the hold ends without an action.
				isHold = false;
			}
		}
		
		if(sentRam){
			UICamera.MouseOrTouch touch = UICamera.GetTouch(touchId);
			Vector2 currentPos = touch.pos;
			
			currentSwipe = new Vector2(currentPos.x - pressPos.x, currentPos.y - pressPos.y);
			// Ratio of the swipe to the full-strength length; at 1 or above, full strength is sent
			// once and tracking stops.
			float multiplier = currentSwipe.magnitude/Screen.width/maxActivatePerc;
			if(multiplier >= 1){
				Debug.Log("1Sending");
				GameObject.FindGameObjectWithTag(Tags.Player).GetComponent<GoatControls>().UpdateSwipeRam(1);
				sentRam = false;
				effect.Stop();
			}
			// Color.Lerp clamps its factor, so the tint stays at maxRamColor once multiplier
			// passes 1.
			effect.startColor = Color.Lerp(minRamColor,maxRamColor,multiplier);
		
			Debug.Log("1Current Swipe Mag: " + currentSwipe.magnitude);
			Debug.Log("1Screen Width: " + Screen.width);
			Debug.Log("1Ratio: " + (currentSwipe.magnitude / Screen.width));
		}
		
	}
	
	public void OnDragEnd(){}
	
	public void OnDrag(Vector2 v){}
	
	public void OnPress(bool isDown){
		//// Press On
		if(isDown){
			// Ignores a new press while a hold is active, so a second finger does not replace the
			// tracked touch.
			if(!isHold){
				holdTime = 0;
				pressPos = UICamera.currentTouch.pos;
				touchId = UICamera.currentTouchID;
				isHold = true;
				sentRam = false;
				startTime = Time.time;
				Vector2 p = UICamera.currentTouch.pos;
				p.x = Mathf.Clamp01(p.x/Screen.width);
				p.y = Mathf.Clamp01(p.y/Screen.height);
				effect.transform.position = UICamera.mainCamera.ViewportToWorldPoint(p);
				effect.startColor = minRamColor;
				effect.Clear();
			}
		}else{
		//// Press Off
			effect.Stop();
			if(isHold){
				Vector2 currentPos = UICamera.currentTouch.pos;
			
				currentSwipe = new Vector2(currentPos.x - pressPos.x, currentPos.y - pressPos.y);
				
				
				// On release the same classification runs, but a swipe too short to count is
				// treated as a tap and gives a jump.
				if(currentSwipe.magnitude / Screen.width > minActivatePerc){
					currentSwipe.Normalize();
					holdTime = Time.time - startTime;
					if(currentSwipe.x > 0 && currentSwipe.y > -yThreshold && currentSwipe.y < yThreshold){
						goatRam = true;
						goatJump = false;
						isHold = false;
						sentRam = true;
						EventDelegate.Execute(onClick);
					}else if(currentSwipe.y > yThreshold){
						goatRam = false;
						goatJump = true;
						isHold = false;
						EventDelegate.Execute(onClick);
					}
				} else {
					goatRam = false;
					goatJump = true;
					isHold = false;
					EventDelegate.Execute(onClick);
				}
			}
			isHold = false;
			// If the ram was decided before or at release and has not yet sent full strength, the
			// release sends the current ratio as the strength.
			if(sentRam){
				Vector2 currentPos = UICamera.currentTouch.pos;
			
				currentSwipe = new Vector2(currentPos.x - pressPos.x, currentPos.y - pressPos.y);
				float multiplier = currentSwipe.magnitude/Screen.width/maxActivatePerc;
				GameObject.FindGameObjectWithTag(Tags.Player).GetComponent<GoatControls>().UpdateSwipeRam(multiplier);
				
			
				Debug.Log("2Current Swipe Mag: " + currentSwipe.magnitude);
				Debug.Log("2Screen Width: " + Screen.width);
				Debug.Log("2Ratio: " + (currentSwipe.magnitude / Screen.width));
			}
			sentRam = false;
		}
	}
}
