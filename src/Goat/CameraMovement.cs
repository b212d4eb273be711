/*
 * Follows the player: LateUpdate, after objects have moved, eases the camera toward the player
 * plus offset at the current speed, and ResetCamera snaps there. freezeXY stops following, and the
 * player is looked up by tag until found.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
	public Vector2 offset = new Vector2(4, 1);
	public float fastSpeed = 8;
	public float slowSpeed = 2;
	public bool freezeXY;
	private float speed = 8;
	private Transform player;

	void LateUpdate() {
		if (!freezeXY && Target()) {
			// At speed 8 and 60 frames per second, each frame closes about 13% of the gap.
			transform.position = Vector3.Lerp(transform.position, Goal(), speed * Time.deltaTime);
		}
	}

	bool Target() {
		if (player == null) {
			GameObject go = GameObject.FindGameObjectWithTag(Tags.Player);
			if (go != null) {
				player = go.transform;
			}
		}
		return player != null;
	}

	Vector3 Goal() {
		return new Vector3(player.position.x + offset.x, player.position.y + offset.y, transform.position.z);
	}

	public void SetSlowCamera() { speed = slowSpeed; }
	public void SetFastCamera() { speed = fastSpeed; }

	public void ResetCamera() {
		if (Target()) {
			transform.position = Goal();
		}
	}
}
