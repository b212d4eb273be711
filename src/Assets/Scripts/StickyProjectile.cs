/*
 * Projectile that sticks to the player instead of harming them: a shield absorbs it, otherwise it
 * goes to AddAttachment and lives until stickTime passes, with trigger and solid contacts
 * following the same rules.
 */
using UnityEngine;

public class StickyProjectile : Projectile
{
	public float stickTime = 10.0f;

	void FixedUpdate () 
	{
		// With physics on nothing is reapplied, so the velocity from Setup is left to the engine.
		if (!usesPhysics)
		{
			transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
		}
		else
		{
			
		}
	}
	
	void Update() 
	{
		timer += Time.deltaTime;
		
		// Lifetime here is stickTime, not the time given to Setup.
		if (timer > stickTime) {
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
				Destroy(gameObject);	
			}
			else
			{
				coll.gameObject.GetComponent<GoatControls>().AddAttachment(gameObject);
			}
		} else if (coll.gameObject != projectileParent)
		{
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{		
		if (coll.gameObject.tag == Tags.Player) 
		{
			GoatControls goat = coll.gameObject.GetComponent<GoatControls>();
			
			if (goat.HasShield())
			{
				goat.DeactivateShield();
				Destroy(gameObject);	
			}
			else
			{
				coll.gameObject.GetComponent<GoatControls>().AddAttachment(gameObject);
			}
		} 
		else if (coll.gameObject != projectileParent)
		{
			Destroy (gameObject);
		}
	}
}
