/*
 * Base enemy: tells whether it is off camera, with a margin of a tenth of the view, and settles
 * contact with the goat, dying if the goat rams or is invincible, using up a shield, or else
 * stunning the goat.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public enum EnemyState {WarmUp, Ready, Dead};
	public EnemyState enemyState;

	public bool IsOffscreen() {
		Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);
		return pos.x < -0.1f || pos.x > 1.1f || pos.y < -0.1f || pos.y > 1.1f;
	}

	public bool IsLeftOfScreen() {
		return Camera.main.WorldToViewportPoint(transform.position).x < -0.1f;
	}

	public void Attack(GameObject player) {
		GoatControls goat = player.GetComponent<GoatControls>();
		if (goat.IsRamming() || goat.HasInvicibility()) {
			Die();
		} else if (goat.HasShield()) {
			goat.DeactivateShield();
			Die();
		} else {
			goat.Stun();
		}
	}

	public virtual void Die() {
		enemyState = EnemyState.Dead;
		Destroy(gameObject);
	}
}
