/*
 * Each frame moves its UIProgressBar toward the target at fillSpeed per second, so 0.5 fills an
 * empty bar in two seconds.
 */
using UnityEngine;

public class AmpMeter : MonoBehaviour {
	public float fillSpeed = 0.5f;
	private float target;

	public void SetTargetPerc(float perc) {
		target = perc;
	}

	void Update() {
		UIProgressBar bar = GetComponent<UIProgressBar>();
		bar.value = Mathf.MoveTowards(bar.value, target, fillSpeed * Time.deltaTime);
	}
}
