/*
 * Moves a smoke wall after the player: while the game is active it gains speedPerc of the goat's
 * speed each frame, and Reset places it a set distance behind the goat.
 */
using UnityEngine;

public class BlackSmoke : MonoBehaviour {
	public static bool isKnockBack;
	public float speedPerc = 0.9f;
	public float behind = 8;
	public float continueBehind = 14;
	public float knockBack = 5;
	private GoatControls goat;

	void Update() {
		// This flag is public and static, so the first BlackSmoke to update consumes it and moves
		// back knockBack units once.
		if (isKnockBack) {
			isKnockBack = false;
			transform.position -= new Vector3(knockBack, 0, 0);
		}
		if (GoatGameController.GetInstance().GameActive) {
			transform.position += new Vector3(Goat().speed * speedPerc * Time.deltaTime, 0, 0);
		}
	}

	GoatControls Goat() {
		if (goat == null) {
			goat = GameObject.FindGameObjectWithTag(Tags.Player).GetComponent<GoatControls>();
		}
		return goat;
	}

	public void Reset(bool isContinue) {
		isKnockBack = false;
		Vector3 p = transform.position;
		p.x = Goat().transform.position.x - (isContinue ? continueBehind : behind);
		transform.position = p;
	}
}
