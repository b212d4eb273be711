/*
 * Enemy that waits until it is on screen, then each frame either throws a projectile at the player
 * or follows when the player pulls ahead; Update picks the speed and FixedUpdate applies it as x
 * velocity, keeping y.
 */
using UnityEngine;

public class RangedEnemy : Enemy
{
	public GameObject projectile;
	public GameObject player;

	private int speed = 3;
	private	int direction;

	public float range = 10.0f;

	public float rangeAttackTime = 3.0f;
	/// <summary>
	/// Starting equal to rangeAttackTime, the first Ready frame in range already throws, because
	/// any added deltaTime pushes it past.
	/// </summary>
	private	float rangeAttackTimer = 3;

	void Start ()
	{		
		direction = -1;
		enemyState = EnemyState.WarmUp;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch (enemyState) 
		{
		case EnemyState.Ready:
			if (IsOffscreen()) // if offscreen, get rid of it
			{
				Destroy(gameObject);
				break;
			}
				
			// distance between the enemy and player
			player = GameObject.FindGameObjectWithTag(Tags.Player);
			float distance = Vector3.Distance(transform.position, player.transform.position);
			rangeAttackTimer += Time.deltaTime;

			int throwDirection = 1;
			if (player.transform.position.x < transform.position.x) {
				throwDirection = -1;
			}

			// if close enough, throw the pot thing, otherwise come closer
			if (distance < range && rangeAttackTimer > rangeAttackTime) 
			{
				AttackRange(throwDirection);
				speed = 0;
			} 
			else if (player.transform.position.x > transform.position.x + range) 
			{
				speed = (int)player.GetComponent<GoatControls>().GetCurrentSpeed();
			}
			else
			{
				speed = 0;
			}

			// Yaw 180 when the player is to the right, no rotation otherwise.
			if (throwDirection == 1) {
				transform.rotation = Quaternion.Euler(0, 180, 0);
			} else {
				transform.rotation = Quaternion.Euler(0, 0, 0);
			}

			break;
		case EnemyState.WarmUp:
			
			if (!IsOffscreen()) {
				enemyState = EnemyState.Ready;
			}
			
			break;
		default: break;
		}
	}
	
	void FixedUpdate() 
	{
		if (enemyState == EnemyState.Ready) {
			rigidbody2D.velocity = new Vector2(speed, rigidbody2D.velocity.y);
		}
	}
	
	void OnCollisionEnter2D (Collision2D coll)
	{
		if (coll.gameObject.tag == Tags.Player) {
			Attack(coll.gameObject);
			speed = 0;
		}
	}

	private void AttackRange(int dir) 
	{
		rangeAttackTimer = 0;
		GameObject thrownProjectile = (GameObject)Instantiate(projectile, gameObject.transform.position, Quaternion.identity);
		// Passing itself as parent keeps the projectile alive when touching its thrower; it flies
		// at 5 horizontally for 3 seconds.
		thrownProjectile.GetComponent<Projectile>().Setup(gameObject, dir*5, 0, 3.0f);
	}
}
