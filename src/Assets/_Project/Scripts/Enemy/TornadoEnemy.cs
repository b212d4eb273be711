/*
 * A tornado that patrols back and forth until the player touches it. If GoatControls.TornadoGrab
 * accepts the grab, the tornado swings the player sideways around its core and flips the player's
 * x scale to look like spinning. After enough swings it throws the player and loses money for
 * them, then switches to Dissolving. Update does nothing further in Dissolving, and neither does
 * OnTriggerEnter2D.
 */
using UnityEngine;

public class TornadoEnemy : MonoBehaviour {

	public GameObject TornadoCore;
	
	public bool goLeft = true;
	public float patrolTime = 1;
	public float patrolSpeed = 0.05f;
	
	public float spinCycleWidth = 0.8f;
	public float spinCycleSpeed = 5;
	public int spinCycles= 4;
	
	public float throwHorizontal = 10;
	public float throwVertical = 3;
	
	public enum TornadoState {Patroling, Spinning, Dissolving};
	TornadoState tornadoState;
	
	Vector3 tornadoPos = new Vector3();
	int direction = 1;
	
	bool stop = false;
	
	float changeDirectionTime;
	
	int spinCycleCount = 0;
	
	GameObject goat;
	
	public float TornadoHoldTimeMax = 2;
	
	// Use this for initialization
	void Start () {
		tornadoState = TornadoState.Patroling;
		stop = false;
		changeDirectionTime = Time.time;
		if (goLeft) {
			// The sign is flipped once here, so that direction only alternates it.
			patrolSpeed = -patrolSpeed;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// While the game is paused, the off-screen removal is skipped as well.
		if(Time.deltaTime == 0){return;}
		
		if (IsLeftOfScreen()) {
			Destroy(this.gameObject);
			return;
		}
		
		switch (tornadoState)
		{
			// just patrols back and forth until it gets the player
			case TornadoState.Patroling:
				// With patrolTime 1 and patrolSpeed 0.05, the tornado moves 0.05 units per second
				// for one second, then reverses. It does not move on the frame it reverses.
				if (Time.time - changeDirectionTime < patrolTime) {
					tornadoPos.x = gameObject.transform.position.x + patrolSpeed * direction * Time.deltaTime;
					tornadoPos.y = gameObject.transform.position.y;
					tornadoPos.z = gameObject.transform.position.z;
					gameObject.transform.position = tornadoPos;
				} else {
					changeDirectionTime = Time.time;
					direction = -direction;
				}
				break;
			
			// spins the player around between the center point and the horizontal range
			case TornadoState.Spinning:
				
				// Only x changes, but the distance below is measured in 3D from the core.
				goat.transform.position += new Vector3 (spinCycleSpeed * Time.deltaTime * direction,0,0);
				
				float spinSize = Vector3.Distance (TornadoCore.transform.position, goat.transform.position);
				// Each time the player passes spinCycleWidth counts as one cycle. The release
				// happens only while moving right. With spinCycles 4, and each crossing counted
				// once, the fourth crossing happens while moving left, so the throw comes on the
				// fifth.
				if (spinSize > spinCycleWidth) {
					spinCycleCount ++;
					if (spinCycleCount >= spinCycles && direction == 1) {
						goat.GetComponent<GoatControls>().TornadoRelease(new Vector2(throwHorizontal,throwVertical));
						goat.GetComponent < GoatControls>().LoseMoney(false);
						tornadoState = TornadoState.Dissolving;
					} else {
						direction = - direction;
					}
				} else if (spinSize > .75f * spinCycleWidth) {
					// Near the edge, the x scale shrinks toward zero. For example, a width of 0.8
					// and a distance of 0.7 give 0.125 times direction.
					float goatScale = (1 - spinSize /spinCycleWidth) * direction;
					goat.transform.localScale = new Vector3(goatScale,1,1);
				} else {
					goat.transform.localScale = new Vector3(direction,1,1);
				}
			break;
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		
		if (tornadoState == TornadoState.Patroling) {
			if (coll.gameObject.tag == Tags.Player) {
				// A false result sends the tornado straight to Dissolving without holding the
				// player.
				if (coll.gameObject.GetComponent<GoatControls>().TornadoGrab(TornadoCore.transform.position)){
					tornadoState = TornadoState.Spinning;
					goat = coll.gameObject;
					direction = 1;
					spinCycleCount = 0;
				} else {
					tornadoState = TornadoState.Dissolving;
				}
			}
		}
	}
	
	public bool IsLeftOfScreen () {
		Vector2 screenPos = Camera.main.WorldToViewportPoint(transform.position);
		// A viewport x of -0.1 is one tenth of the screen width past the left edge.
		if (screenPos.x < -0.1f) {
			return true;
		}
		return false;
	}
}
