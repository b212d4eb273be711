/*
 * When a ramming player enters, saves playerReturnPosition, or the player's own position if that
 * is unset. It then loads the minigame, firing only once.
 */
using UnityEngine;

public class MinigamePortal : MonoBehaviour {
	
	public GameObject playerReturnPosition;
	private bool triggered;
	
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == Tags.Player && !triggered) {	
			GoatControls goat = coll.gameObject.GetComponent<GoatControls>();
			
			if (goat.IsRamming()) {
				if (playerReturnPosition != null) {
					GoatGameController.GetInstance().SetSavedPlayerPosition(playerReturnPosition.transform.position);
				} else {
					GoatGameController.GetInstance().SetSavedPlayerPosition(coll.gameObject.transform.position);
				}
				
				triggered = true;
				GoatGameController.GetInstance().LoadMinigame();
				
			}		
		}
	}
}
