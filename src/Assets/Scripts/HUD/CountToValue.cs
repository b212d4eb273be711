/*
 * Animates a UILabel counting toward a target integer; HardSet jumps there at once and shows it.
 */
using UnityEngine;

public class CountToValue : MonoBehaviour {
	public float minSpeed = 10;
	private float current;
	private int target;

	public void HardSet(int value) {
		current = target = value;
		Show();
	}

	public void SetValue(int value) {
		target = value;
	}

	void Update() {
		if (current != target) {
			// Rate is three times the remaining gap, at least minSpeed: 0 toward 100 starts at 300
			// per second and slows to 10.
			current = Mathf.MoveTowards(current, target, Mathf.Max(minSpeed, Mathf.Abs(target - current) * 3) * RealTime.deltaTime);
			Show();
		}
	}

	void Show() {
		GetComponent<UILabel>().text = Mathf.RoundToInt(current).ToString();
	}
}
