/*
 * Tints this renderer's material by how far the current goal is through its environment and plays
 * timed eclipses. ActivateEclipse starts a timer that Update uses to blend toward eclipseColor
 * over rampUpTime, then back to the progress tint by the end of duration. ResetEclipse cancels the
 * eclipse at once.
 */
using UnityEngine;

public class TintAdjuster : MonoBehaviour {

	public Color eclipseColor;
	public Color finishColor;
	public float rampUpTime = 0.75f;

	private Color actualColor;
	private bool eclipseActive;
	private bool rampUp;
	private float duration;
	private float timer;

	// Use this for initialization
	void Start () {
		Goal goal = CampaignManager.GetInstance().CurrentGoal;
		if (!goal.IsTutorial) {
			// Goal index 2 of 8 gives 0.25, a quarter of the way toward finishColor.
			float progressPercentage = (float)goal.environment.IndexOfCurrentGoal() / goal.environment.NumberOfGoals();
			actualColor = Color.Lerp(renderer.material.color, finishColor, progressPercentage);
			SetLight(actualColor);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (eclipseActive) {
			timer += Time.deltaTime;
			if (rampUp) {
				if (timer >= rampUpTime) {
					rampUp = false;
					SetLight(eclipseColor);
				} else {
					float lerpPos = timer / rampUpTime;
					Color color = Color.Lerp(actualColor, eclipseColor, lerpPos);
					SetLight(color);
				}
			} else {
				if (timer >= duration) {
					eclipseActive = false;
					SetLight(actualColor);
				} else {
					// With duration 3 and rampUpTime 0.75, a timer of 1.875 gives 1.125 / 2.25 =
					// 0.5, halfway back.
					float lerpPos = (timer - rampUpTime) / (duration - rampUpTime);
					Color color = Color.Lerp(eclipseColor, actualColor, lerpPos);
					SetLight(color);
				}
			}
		}
	}
	
	public void ResetEclipse() {
		eclipseActive = false;
		SetLight(actualColor);
	}

	public void ActivateEclipse(float _duration) {
		duration = _duration;
		eclipseActive = true;
		rampUp = true;
		timer = 0;
	}

	private void SetLight(Color _color) {
		renderer.material.color = _color;
	}
}
