/*
 * Rolls a barrel sideways at xVelocity and flips its direction when it strikes something on a side
 * rather than landing on top.
 */
using UnityEngine;

public class BarrelObstacle : Obstacle {
	public float xVelocity;
	private float dir = 1;
	void Start() {
	}

	protected override void OtherHit(Collision2D coll) {
		foreach (ContactPoint2D _point in coll.contacts) {
			if (Vector2.Dot(_point.normal, Vector2.up) < 0.9f){
				if(_point.normal.x > 0) {
					dir = -1;
				}
				else
				{
					dir = 1;
				}
				break;
			}
		}
	}

	void LateUpdate () {
		rigidbody2D.velocity = new Vector2 ( xVelocity * dir, rigidbody2D.velocity.y);
	}
}
