/*
 * A swooping enemy that waits until the player is to its right, dives down-right for attackTime
 * seconds, then climbs up-right until it is removed. Update runs the state machine and sets
 * velocity, and FixedUpdate applies that velocity to the physics body. On first contact with the
 * player, a shield or invincibility makes it call Die. Otherwise it grabs the player and lifts
 * them for up to grabTime seconds.
 */
using UnityEngine;

public class SwoopEnemy : Enemy {

	public enum SwoopState {Idle, DownSwoop, UpSwoop, DeathSwoop};
	public FlockController flockController;
	public AudioSource sound;

	SwoopState swoopState;
	float swoopStateTimer;
	public float speed = 3;
	public float attackRange = 5;
	public float attackTime = 2;
	Animator anim;

	Vector2 velocity;
    GameObject player;

	public float grabTime = 1;
	float grabTimer = 0;
	bool grabbedPlayer;
	bool hasGrabbed;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		velocity = Vector2.zero;
        player = GameObject.FindGameObjectWithTag(Tags.Player);
	}

	void FixedUpdate() {
		// Update computes velocity, and it is pushed to the rigidbody on each physics step.
		rigidbody2D.velocity = velocity;
	}
	
	// Update is called once per frame
	void Update () {
	
		switch(swoopState)
		{
		case SwoopState.Idle:

			// Swoop 
            if (player.transform.position.x - transform.position.x > 0.0f) {
				swoopState = SwoopState.DownSwoop;
				swoopStateTimer = 0;
				anim.SetBool("DownSwoop",true);
			}	
			break;

		case SwoopState.DownSwoop:

			swoopStateTimer += Time.deltaTime;

			// The timer only runs while diving. The dive velocity below is still set on the frame
			// the state changes, so climbing starts on the next frame.
			if (swoopStateTimer > attackTime) {
				swoopState = SwoopState.UpSwoop;
				anim.SetBool("UpSwoop",true);
			}

			velocity = new Vector2(speed, -speed);

			break;

		case SwoopState.UpSwoop:

			velocity = new Vector2(speed, speed);

			if (grabbedPlayer) {
                // The player's velocity is overwritten every frame to match the climb. grabTimer
                // is reset when the grab happens in OnTriggerEnter2D.
                player.rigidbody2D.velocity = velocity;
				grabTimer += Time.deltaTime;
                if (grabTimer > grabTime)
                {
                    player.GetComponent<GoatControls>().ReleaseGrab();
                    grabbedPlayer = false;
                }
			} 

			if (IsOffscreen()) {
				// The grab is released before destroying the enemy, so the player is not left
				// grabbed.
				if (grabbedPlayer) {
					player.GetComponent<GoatControls>().ReleaseGrab();
				}
				Destroy(this.gameObject);
			}
			break;
		}
		
		if (IsLeftOfScreen()) {
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// This sets the state and blocks later grabs, but it leaves grabbedPlayer false, so nothing is
	/// carried.
	/// </summary>
	public void GotThePlayer()
	{
		swoopState= SwoopState.UpSwoop;
		hasGrabbed = true;
	}

	void OnTriggerEnter2D(Collider2D coll) {
		// hasGrabbed makes only the first player contact count.
		if (coll.gameObject.tag == Tags.Player && !hasGrabbed) {
			GoatControls control = coll.gameObject.GetComponent<GoatControls>();
			
			if (control.IsGrabbed())
			{
				// Don't press the already grabbed
				return;
			} else if (control.HasShield()) {
				control.DeactivateShield();
				Die ();
			} else if (control.HasInvicibility()) {
				Die ();
			} else {
				if (!sound.isPlaying) {
					sound.Play();
				}
				control.LoseMoney(false);
				control.Grab();
				grabTimer = 0;
				grabbedPlayer = true;
				hasGrabbed = true;
				swoopState = SwoopState.UpSwoop;
				anim.SetBool("UpSwoop",true);
				flockController.PlayerGrabbed();
			}
		} else if (!coll.isTrigger) {
			swoopState = SwoopState.UpSwoop;
			anim.SetBool("UpSwoop",true);
		}
	}
}
