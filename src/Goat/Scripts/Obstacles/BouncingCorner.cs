/*
 * Corner piece that hides itself at start; once enabled, the first player collision passes its
 * stun flag and tumble vector to the goat, then hides itself again.
 */
using UnityEngine;

public class BouncingCorner : MonoBehaviour {
	public bool isStun;
	public Vector2 tumble = new Vector2(1, 4);

	void Start () {
		gameObject.SetActive(false);
	}

	void Update () {

	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == Tags.Player){
			GoatControls _goat = coll.gameObject.GetComponent<GoatControls>();
			if(isStun){
				_goat.cornerContact(true, new Vector2(tumble.x, tumble.y));
			}
			else{
				_goat.cornerContact(false, new Vector2(tumble.x, tumble.y));
			}
			gameObject.SetActive(false);
		}
	}

}
