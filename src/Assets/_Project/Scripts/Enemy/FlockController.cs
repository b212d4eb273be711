/*
 * Tells each child that has a SwoopEnemy that the player was grabbed.
 */
using UnityEngine;

public class FlockController : MonoBehaviour {
	public void PlayerGrabbed() {
		for (int i = 0; i < transform.childCount; i++) {
			SwoopEnemy bird = transform.GetChild(i).GetComponent<SwoopEnemy>();
			if (bird != null) {
				bird.GotThePlayer();
			}
		}
	}
}
