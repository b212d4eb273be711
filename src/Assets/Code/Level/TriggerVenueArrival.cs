/*
 * Plays the venue arrival sound through the audio controller the first time the player collides
 * with or enters this object; the finished flag blocks any repeat.
 */
using UnityEngine;

public class TriggerVenueArrival : MonoBehaviour {

	private bool finished;
	
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == Tags.Player && !finished) {	
			finished = true;
			GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayVenueArrival();
		}		
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == Tags.Player && !finished) {		
			finished = true;
			GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayVenueArrival();
		}
	}
}
