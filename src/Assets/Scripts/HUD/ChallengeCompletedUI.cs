/*
 * Shows or hides this panel by toggling its own GameObject.
 */
using UnityEngine;

public class ChallengeCompletedUI : MonoBehaviour {
	public void Show() {
		gameObject.SetActive(true);
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
