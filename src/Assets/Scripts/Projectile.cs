/*
 * Moves a thrown object for a set lifetime and resolves its hits: a player loses a shield or,
 * lacking invincibility, dies, and the projectile vanishes, as it also does on touching anything
 * but its thrower.
 */
using UnityEngine;

public class Projectile : MonoBehaviour 
{
	public bool usesPhysics = false;

	protected GameObject projectileParent;

	protected int speed;
	protected int ySpeed;
	protected float time;
	protected float timer = 1.0f;

	public void Setup(GameObject _parent, int _speed, int _ySpeed, float _time) 
	{
		speed = _speed;
		ySpeed = _ySpeed;
		projectileParent = _parent;
		time = _time;
		// Setup must precede the first Update, since the initial timer of 1 already exceeds the
		// unset time of 0.
		timer = 0.0f;

		if (usesPhysics) 
		{
			rigidbody2D.velocity = new Vector2(speed, ySpeed);
		}
	}

	void FixedUpdate () 
	{
		if (!usesPhysics)
		{
			transform.Translate(new Vector3(speed * Time.deltaTime, ySpeed * Time.deltaTime, 0));
		}
		else
		{
			// Only x is forced each step; y is left to the physics engine after Setup first sets
			// it.
			rigidbody2D.velocity = new Vector2(speed, rigidbody2D.velocity.y);
		}
	}

	void Update() 
	{
		timer += Time.deltaTime;

		if (timer > time) {
			Destroy(gameObject);			
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == Tags.Player) 
		{
			GoatControls goat = coll.gameObject.GetComponent<GoatControls>();

			if (goat.HasShield())
			{
				goat.DeactivateShield();
			}
			else if (!goat.HasInvicibility())
			{
				coll.gameObject.GetComponent<GoatControls>().Die(true);
			}

			Destroy(gameObject);
		} else if (coll.gameObject != projectileParent)
		{
			Destroy(gameObject);
		}
	}
}
