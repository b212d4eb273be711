/*
 * On the player's first contact, by collision or trigger, this waits a quarter second and stops
 * any challenge music. It then completes the minigame on the HUD if the mini score meets its
 * target, and otherwise ends the game.
 */
using UnityEngine;

public class EndMiniGameTrigger : MonoBehaviour {

	private bool finished;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == Tags.Player && !finished) {	
			// Both handlers check and set this flag, so a second contact cannot schedule EndScene
			// again.
			finished = true;
			Invoke("EndScene", 0.25f);
		}		
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == Tags.Player && !finished) {		
			finished = true;
			Invoke("EndScene", 0.25f);
		}
	}

	public void EndScene() {
		GameObject go = GameObject.FindGameObjectWithTag(Tags.Music);
		if (go != null) {
			go.GetComponent<LoadChallengeMusic>().StopMusic();
		}
		
		if (GoatGameController.GetInstance().GetMiniScore() >= GoatGameController.GetInstance().MiniScoreTarget) {
			GameObject.FindGameObjectWithTag(Tags.HUD).GetComponent<HUD>().MinigameCompleted();
		} else {
			// Go to fail
			GoatGameController.GetInstance().GameOver();
		}
	}
	
}
