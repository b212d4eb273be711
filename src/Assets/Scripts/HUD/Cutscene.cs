/*
 * Shows a cutscene title for a fixed time: PlayCutscene sets the label and timer, Update counts
 * down on RealTime, and Skip, on timeout or when called, hides it and tells the HUD which cutscene
 * type ended.
 */
using UnityEngine;

public class Cutscene : MonoBehaviour {
	public enum CutsceneType {PreGame, PreMinigame, PostMinigame};
	public UILabel label;
	public float duration = 5;
	private CutsceneType type;
	private float timer;

	public void PlayCutscene(string cutsceneName, CutsceneType cutsceneType) {
		type = cutsceneType;
		timer = duration;
		label.text = cutsceneName;
		gameObject.SetActive(true);
	}

	void Update() {
		if (timer > 0) {
			timer -= RealTime.deltaTime;
			if (timer <= 0) {
				Skip();
			}
		}
	}

	public void Skip() {
		gameObject.SetActive(false);
		GameObject.FindGameObjectWithTag(Tags.HUD).GetComponent<HUD>().CutsceneEnded(type);
	}
}
