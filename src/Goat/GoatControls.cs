/*
 * Drives the player goat in a 2D runner. Input requests (Jump, Ram, Swipe) only set flags, which
 * Update turns into state and animator changes and FixedUpdate turns into Rigidbody2D velocities.
 * A static GoatState chooses which branch runs each frame. Collision and trigger callbacks record
 * contact flags and a ground angle; FixedUpdate clears these before each physics step refills
 * them, and Update then uses them for tilt, corner boosts and wall slides. Power-ups, shakes,
 * deaths and respawns are timed with Invoke/CancelInvoke, and Reset restores everything and
 * re-arms GoGoatGo half a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoatControls : MonoBehaviour {

	/// <summary>
	/// Update acts on Twist, Ready/ShakeOff and Stunned. In WarmUp, Grabbed and Dead it runs none
	/// of the movement logic, and FixedUpdate moves the body only in Ready or ShakeOff.
	/// </summary>
	public enum GoatState
	{
		WarmUp,
		Ready,
		Stunned,
		ShakeOff,
		Grabbed,
        Twist,
		Dead,
		Fat
	}

	public float speedDampTime = 0.1f;
	public float accelerationRate = 2;
	/// <summary>
	/// Multiplier applied to setSpeed on a non-knockback stun, so 0.5 turns a speed of 3 into 1.5.
	/// </summary>
	public float obstacleContactSpeedDecreasePerc = 0.5f;
	public float speed = 3;
	public float slowSpeed = 1.5f;
	public float rageModeSpeed = 3;
	public float jumpSpeed = 6;
	public float ramSpeedForward = 8;
	public float ramTime = 1;
	public float ramSpeedUp;
	public float stunTime = 1;
	public float stunBackForce = 3;
	public float shakeOffTime = 2;
	public float scorePerUnit = 1;
	public float seagullFlingMultiplier = 1.5f;
	public float seagullFlingFlyTime = 1.25f;
	public float maxGuitarSpinHeight = 30;
	public UILabel tempScoreLabel;
	public float timeToDeleteSmoke = 1f;
	public float startingInvicibilityDuration = 3f;

	public GameObject shieldEffect;	
	/// <summary>
	/// Extra hits the shield absorbs. ActivateShield sets it to 2 for level 5 and up, otherwise 1,
	/// and DeactivateShield counts it down.
	/// </summary>
	private int shieldLife = 1;
	public GameObject jumpEffect;
	public GameObject jumpEffectSpawn;
	public ParticleEmitter leftTrailEmittor; 
	public ParticleEmitter rightTrailEmittor;
	public GameObject PUPShades;
	public GameObject PUPRage;
	public GameObject PUPPlatinum;
	public GameObject PUPSpin;
	public GameObject PUPRiff;
	public GameObject RamEffect;
	public GameObject loseMoneyEffect;
	public static bool isReset=false;
	public GameObject checkpointFlag;
	public AudioSource ramSound;
	public GameObject spriteBase;

	public float maxJumpHoldTime = 0.5f;
	public float dragJumpMutil = 5;

	public float throwHorizontal = 10;
	public float throwVertical = 3;

	private Vector3 startPos;
	private Animator anim;
	/// <summary>
	/// Static, so every instance shares one value. Reset sets WarmUp and GoGoatGo sets Ready.
	/// </summary>
	public static GoatState goatState = GoatState.WarmUp;
	private bool shouldRam;
	private bool shouldJump;
	private bool isJumping = false;
	/// <summary>
	/// Jumps since the last ground refresh. Jump allows a new one only while it is below 2, unless
	/// guitar spin or a wall slide is active.
	/// </summary>
	private int jumpCount = 0;
	private bool isRamming = false;
	/// <summary>
	/// Rams since the last ground refresh. Ram allows a new one while it is below 2 and the
	/// cooldown is full.
	/// </summary>
	private int ramCount = 0;
	private float score = 0;


	private float currentSpeed = 0;
	private float stunnedTimer;
	private float ramTimer;

	private bool isSlow;
	private bool isEnvironmentSlow;
	/// <summary>
	/// Target speed chosen each frame in Update. CalcSpeed eases setSpeed toward it, and
	/// FixedUpdate applies setSpeed.
	/// </summary>
	private float desiredSpeed = 3;
	private float setSpeed = 0;
	/// <summary>
	/// Normalized ram direction scaled by ramSpeedForward. It is written straight into the velocity
	/// on every physics step while ramming.
	/// </summary>
	private Vector2 currentRamVector = Vector2.zero;
	private bool wallSmack = false;
	private float currentRamTime;

	
	/// <summary>
	/// These contact flags are cleared at the start of FixedUpdate and set by the collision
	/// callbacks that follow it. Update reads them afterwards.
	/// </summary>
	private bool hitWall = false;
	private bool hitGround = false;
	private bool cornerBoost = false;
	private bool actualizeJump = false;
	private bool hitCollapser = false;
    private bool bounceFromLava = false;

	private bool shieldActive = false;
	private int shieldLevel;
	private bool rageMode = false;
	private bool guitarSpinActive = false;
	private bool platinumActive = false;

	private float holdCount = 0;

	private List<GameObject> attachements;
	private List<GameObject> redNotes;

	private bool shouldTumble = false;

	/// <summary>
	/// Set by TornadoRelease and cleared by any collision enter. While set, a leftover Twist state
	/// is dropped back to Ready.
	/// </summary>
	private bool isTwistOnAir = false;
    public float TornadoHoldTimeMax = 2;
	private float twistTime;
	/// <summary>
	/// Static death request. Update calls Die(true) on the next active frame and clears the flag,
	/// even when Die ignores it.
	/// </summary>
	public static bool haveToDie = false;

	private AudioController audioController;
    /// <summary>
    /// Static copy of shieldLevel, written only by ActivateShield.
    /// </summary>
    public static int shieldlvl = 0;
	private CoinPool coinPool;

	/// <summary>
	/// Post-respawn countdown. While positive, HasInvicibility returns true and the sprite blinks.
	/// </summary>
	private float startFlashTimer = 0f;
	/// <summary>
	/// Sum of signed ground-contact angles; divided by contactCount to get the average slope the
	/// goat tilts toward.
	/// </summary>
	private float contactAngle;
	private int contactCount;

    public GameObject indicator;

	float trailTime = 0;
	bool isRevive = false;


	//ram bar UI
	public float ramCoolDownTime = 2;
	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentDrag;
	/// <summary>
	/// Time the last ram ended. The cooldown measures from this moment.
	/// </summary>
	float ramStartTime = 0f;
	/// <summary>
	/// Grows from 0 back up to ramCoolDownTime after a ram ends. Ram requires it to have reached
	/// ramCoolDownTime.
	/// </summary>
	float ramCurrentCoolDownTime;
	public Vector2 ramBarPos = new Vector2(20 , 40);
	public Vector2 ramBarSize;
	public int ramBarScale = 30;
	public Texture2D emptyTex;
	public Texture2D fullTex;


    public float powerUpSaveY = 10;
    public float powerUpSaveX = 0.5f;


	/// <summary>
	/// startPos is captured here, before Start's Reset can move the goat to a checkpoint.
	/// </summary>
	void Awake()
	{
		anim = GetComponent<Animator>();
		startPos = transform.position;
		attachements = new List<GameObject>();
		audioController = GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>();
	}
	
	// Use this for initialization
	void Start () {
		// The coin pool must be found before Reset, because Reset ends with coinPool.ResetCoins.
		coinPool = GameObject.FindGameObjectWithTag(Tags.CoinPool).GetComponent<CoinPool>();
		Reset(false);
		// Bar width is proportional to the cooldown, so the defaults of 2 s × 30 give 60 by 20.
		ramBarSize = new Vector2(ramCoolDownTime * ramBarScale , 20);
		// The cooldown starts full, so the first ram is allowed at once.
		ramCurrentCoolDownTime = ramCoolDownTime;
		ramStartTime = 0f;
		currentRamTime = ramTime;
	}

	/// <summary>
	/// Invoked 0.5 s after Reset. It wakes the body that Reset put to sleep, enters Ready and marks
	/// the game active.
	/// </summary>
	void GoGoatGo()
	{
		if(GetComponent<Rigidbody2D>().IsSleeping())
		{
			GetComponent<Rigidbody2D>().WakeUp();
		}
		goatState = GoatState.Ready;
		GoatGameController.GetInstance().GameActive = true;

		// The checkpoint tutorial shows once, because the controller flag is cleared right after.
		if(GoatGameController.GetInstance().WasFirstCheckpoint)
		{
			HUD hud = GameObject.FindGameObjectWithTag(Tags.HUD).GetComponent<HUD>();
			hud.ShowTutorialPrompt(string.Empty, "TUT_CHECKPOINT", 3f);
			PlayerPrefs.SetInt("CHECKPOINT_TUTORIAL", 1);
			GoatGameController.GetInstance().WasFirstCheckpoint = false;
		}
	}

	/// <summary>
	/// Spawns the jump smoke at the marker and destroys it after timeToDeleteSmoke seconds.
	/// </summary>
	IEnumerator createSmokeEffect()
	{

		GameObject smoke = Instantiate(jumpEffect, jumpEffectSpawn.gameObject.transform.position, jumpEffectSpawn.gameObject.transform.rotation) as GameObject;
		yield return new WaitForSeconds(timeToDeleteSmoke);
		Destroy(smoke);

	}

	// Update is called once per frame
	void Update () {
		if(!GoatGameController.GetInstance().GameActive)
		{
			return;
		}

		if (haveToDie)
        {
            Die(true);
            haveToDie = false;
        }

		if(TapButton.isHold)
		{
			TapButton.holdTime = Time.time - TapButton.startTime;
		}
       	// Refills the cooldown as elapsed time since the ram ended. With a 2 s cooldown and a ram
       	// ending at t=10, it reads 1 at t=11 and stops updating once it passes 2.
       	if (!isRamming && ramCoolDownTime > ramCurrentCoolDownTime)
		{
			 ramCurrentCoolDownTime = Time.time - ramStartTime;
		}
		// Blinks during spawn invincibility: count = floor(timer / 0.12). The sprite hides when
		// count is a multiple of 4, which means 0.12 s hidden out of every 0.48 s. For example,
		// timer 2.9 gives 24, so hidden.
		if(startFlashTimer > 0)
		{
			startFlashTimer -= Time.deltaTime;
			int count = (int)(startFlashTimer / 0.12f);
			if( count % 4 == 0 && startFlashTimer > 0)
			{
				spriteBase.SetActive(false);
			}
			else
			{
				spriteBase.SetActive(true);
			}
		}

		// In Twist the goat waits for TornadoRelease. Only the in-air flag moves it on.
		if(goatState == GoatState.Twist)
		{
			if(isTwistOnAir)
			{
				goatState = GoatState.Ready;
			}
		}
		else if(goatState == GoatState.Ready || goatState == GoatState.ShakeOff)
		{
			anim.SetBool("Stunned", false);
			wallSmack = false;
			// Eases rotation toward the average ground slope at a factor of 4·deltaTime. With no
			// ground contact the target is 0, so the goat levels out.
			float angle = 0;
			if(contactCount > 0)
			{
				angle = contactAngle / contactCount;
			}
			Quaternion targetRotation = Quaternion.Euler(0, 0, angle);
			Quaternion lerpedRotation = Quaternion.Lerp(transform.rotation, targetRotation, 4 * Time.deltaTime);
			transform.rotation = lerpedRotation;
            // Touching a collapser, or a wall while grounded, sets a corner boost that FixedUpdate
            // turns into a small hop. A wall alone means an airborne wall slide.
            if(hitCollapser || (hitWall && hitGround))
            {
                cornerBoost = true;
                if(hitCollapser)
                {
                    RefreshGround();
                }
            }
            else if(hitWall)
            {
				wallSmack = true;
            }

			if(wallSmack)
			{
				anim.SetBool("Slide", true);
			}
			else
			{
				anim.SetBool("Slide", false);
			}

			if(shouldTumble)
			{
				anim.SetBool("Tumble", true);
				shouldTumble = false;
			}
			else
			{
				anim.SetBool("Tumble", false);
			}

			if(shouldRam)
			{
				if(audioController != null)
				{
					audioController.PlayRamEffect();
				}

				// Gravity is restored here because Grab sets it to 0.
				GetComponent<Rigidbody2D>().gravityScale = 1;
				goatState = GoatState.Ready;
				ramTimer = 0;
				isRamming = true;
				shouldRam = false;
				RamEffect.SetActive(true);
			}

			if(isRamming)
			{
				ramTimer += Time.deltaTime;
				// A ram lasts currentRamTime, which is either ramTime or a swipe-shortened value.
				// When it ends, the cooldown restarts and the drag input flags are cleared.
				if(ramTimer > currentRamTime)
				{
					isRamming = false;
					RamEffect.SetActive(false);
                    ramStartTime = Time.time;
        			ramCurrentCoolDownTime = 0;
					DragControllrer.goatRam = false;
					DragControllrer.isHold = false;
				}
				anim.SetBool("Ramming", true);
				anim.SetBool("EnemyTumble", false);
			}
			else
			{
				anim.SetBool("Ramming", false);
			}

			if(shouldJump)
			{
				goatState = GoatState.Ready;
				GetComponent<Rigidbody2D>().gravityScale = 1;
				// The upward velocity is applied later in FixedUpdate through actualizeJump, so it
				// lands on the physics step.
				actualizeJump = true;
				StartCoroutine(createSmokeEffect()) ;
				shouldJump = false;
				isJumping = true;

				// jumpCount already counts this jump, so 2 marks the second jump, which emits
				// trails for 2 s.
				if(jumpCount == 2 && leftTrailEmittor != null && rightTrailEmittor != null)
				{
					leftTrailEmittor.emit = true;
					rightTrailEmittor.emit = true;
					Invoke("KillTrail", 2f);
				}

				if(audioController != null)
				{
					audioController.PlayJumpEffect();
				}
			}	

			if(isJumping)
			{
				anim.SetBool("Jumping", true);
				anim.SetBool("EnemyTumble", false);
			}
			else
			{
				anim.SetBool("Jumping", false);
			}

			if(goatState == GoatState.ShakeOff)
			{
				// During ShakeOff the target speed is zero, so the goat coasts to a stop.
				desiredSpeed = 0;
				Camera.main.GetComponent<CameraMovement>().SetSlowCamera();
			}
			else
			{
				Camera.main.GetComponent<CameraMovement>().SetFastCamera();
				if(rageMode)
				{
					desiredSpeed = rageModeSpeed;
				}
				else if(isSlow || isEnvironmentSlow)
				{
					
					desiredSpeed = slowSpeed;
				}
				else
				{
					desiredSpeed = speed;
				}

				if(!rageMode)
				{
					// Each attachment cuts speed by 10%, capped at five (50%). For example, 3
					// attachments at speed 3 give 3 × 0.7 = 2.1. Rage ignores this.
					desiredSpeed *= (1 - 0.1f * Mathf.Min(attachements.Count, 5));
				}

			}


			CalcSpeed();

		}
		else if(goatState == GoatState.Stunned)
		{
			Camera.main.GetComponent<CameraMovement>().SetSlowCamera();
			
			// After stunTime the goat enters ShakeOff and drops any queued ram or jump.
			// EndShakeOff returns it to Ready shakeOffTime later.
			stunnedTimer += Time.deltaTime;
			if(stunnedTimer > stunTime)
			{
				anim.SetBool("Stunned", false);
				shouldRam = false;
				shouldJump = false;
				goatState = GoatState.ShakeOff;
				Invoke("EndShakeOff", shakeOffTime);

			}
		}

		if(Input.GetKeyDown("space"))
		{
			// The space key grants a level 0 shield, which satisfies neither threshold in
			// OnTriggerEnter2D.
			ActivateShield(0);
		}
	}

    void LateUpdate()
    {
    }

	void EndShakeOff()
	{
		// Resets jump and ram counts as well, so the goat leaves ShakeOff with full air actions.
		jumpCount = 0;
		ramCount = 0;
		goatState = GoatState.Ready;
	}

	/// <summary>
	/// Exponential ease of setSpeed toward desiredSpeed, snapping once within 0.1. From 0 toward 3
	/// with rate 2 at dt 0.016, one step gives 0.096. A wall slide forces 0.
	/// </summary>
	void CalcSpeed()
	{
		if(wallSmack)
		{
			setSpeed = 0;
			return;
		}

		if(setSpeed != desiredSpeed)
		{
			setSpeed = Mathf.Lerp(setSpeed, desiredSpeed , accelerationRate * Time.deltaTime);
			if(Mathf.Abs(desiredSpeed - setSpeed) < 0.1f)
			{
				setSpeed = desiredSpeed;
			}
		}
	}
	
	/// <summary>
	/// Clears contact flags here because the collision callbacks for this physics step run after
	/// FixedUpdate and rebuild them.
	/// </summary>
	void FixedUpdate()
	{
		if(!GoatGameController.GetInstance().GameActive)
		{
			return;
		}
		
		hitWall = false;
		hitGround = false;
		hitCollapser = false;
		contactAngle = 0;
		contactCount = 0;

		if(goatState == GoatState.Ready || goatState == GoatState.ShakeOff)
		{

			anim.SetFloat("Speed", GetComponent<Rigidbody2D>().velocity.x, speedDampTime, Time.deltaTime);
			anim.SetFloat("YVelocity", GetComponent<Rigidbody2D>().velocity.y, speedDampTime, Time.deltaTime);

            // Priority order: corner or lava bounce (x = setSpeed, y = 4), then the ram vector,
            // then the run speed. The run speed is written only while x velocity is below speed,
            // so faster flings keep their x velocity.
            if(cornerBoost || bounceFromLava)
            {
				GetComponent<Rigidbody2D>().velocity = new Vector2(setSpeed, 4);
                cornerBoost = false;
                bounceFromLava = false;
            }
            else if(isRamming && !wallSmack)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(currentRamVector.x, currentRamVector.y);
			}
			else if(speed > GetComponent<Rigidbody2D>().velocity.x ) 
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(setSpeed , GetComponent<Rigidbody2D>().velocity.y);
			}

			// Runs after the branch above, so a jump replaces only the vertical velocity chosen
			// there.
			if(actualizeJump)
			{
				GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, jumpSpeed);
				actualizeJump = false;
			}
			currentSpeed = GetComponent<Rigidbody2D>().velocity.x;

			// Score is horizontal distance travelled this step; moving backwards subtracts.
			AddScore(currentSpeed * Time.deltaTime);
		}
		
	}
	
	void KillTrail()
	{
		if(leftTrailEmittor != null && rightTrailEmittor != null)
		{
			leftTrailEmittor.emit = false;
			rightTrailEmittor.emit = false;
		}
	}

	/// <summary>
	/// On ground, a mostly horizontal normal pointing left is a wall or collapser, and the method
	/// returns at once, skipping the remaining contacts. Upward normals add a signed slope: a
	/// normal of (-0.5, 0.87) adds about +30°.
	/// </summary>
	void OnCollisionStay2D(Collision2D coll)
	{
		if(coll.gameObject.tag == Tags.Ground)
		{
			bool foundGround = false;
			foreach(ContactPoint2D contact in coll.contacts)
			{
				if(Mathf.Abs(contact.normal.x) > Mathf.Abs(contact.normal.y))
				{
					if(contact.normal.x < 0)
					{
						if(coll.gameObject.GetComponent<Collapse>() != null)
						{
							hitCollapser = true;
						}
						else
						{
							hitWall = true;
						}
						return;
					}
				}

				if(contact.normal.y > 0)
				{
					foundGround = true;
					contactCount++;
					if(contact.normal.x < 0)
					{
						contactAngle += Vector3.Angle(contact.normal, Vector3.up);
					}
					else
					{
						contactAngle -= Vector3.Angle(contact.normal, Vector3.up);
					}
				}
			}

			if(foundGround)
			{
				hitGround = true;
			}
		}
		else if(coll.gameObject.tag == Tags.Obstacle)
		{
			// Obstacles count only if they have a Rigidbody2D moving under 0.1 horizontally. A
			// left-facing side is a wall; anything else counts as ground.
			if(coll.gameObject.GetComponent<Rigidbody2D>())
			{
				if(Mathf.Abs(coll.gameObject.GetComponent<Rigidbody2D>().velocity.x) < 0.1f)
				{

					foreach(ContactPoint2D contact in coll.contacts)
					{
						if(Mathf.Abs(contact.normal.x) > Mathf.Abs(contact.normal.y))
						{
							if(contact.normal.x < 0)
							{
								hitWall = true;
								return;
							}
						}
					}
					hitGround = true;
				}
			}


		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// Any collision ends the post-tornado in-air state.
		isTwistOnAir = false;
		if(coll.gameObject.tag == Tags.Ground)
		{
			foreach(ContactPoint2D contact in coll.contacts)
			{
				if(Mathf.Abs(contact.normal.x) > Mathf.Abs(contact.normal.y))
				{
					if(contact.normal.x < 0)
					{
						if(coll.gameObject.GetComponent<Collapse>() != null)
						{
							hitCollapser = true;
						}
						else
						{
							hitWall = true;
						}
						return;
					}
				}



				if(contact.normal.y > 0)
				{
					// Landing while Grabbed calls Stun(false), which costs money and queues a
					// tumble.
					if(goatState == GoatState.Grabbed)
					{
						Stun(false);
					}

					hitGround = true;
					RefreshGround();
					return;
				}
			}
		}
		else if (coll.gameObject.tag == Tags.Danger)
		{
            // Both danger tags freeze the camera and kill. Only DangerContinue allows a continue.
            Camera.main.GetComponent<CameraMovement>().freezeXY = true;
            Die(false);
		}
        else if (coll.gameObject.tag == Tags.DangerContinue)
        {
            Camera.main.GetComponent<CameraMovement>().freezeXY = true;
            Die(true);
        }
		else if(coll.gameObject.tag == "Rammable")
		{
			// A ramming goat deactivates the rammable object. Otherwise it tumbles without
			// knockback.
			if(isRamming)
			{
				coll.gameObject.SetActive(false);
			}
			else
			{
				Stun(false);
			}
		}
		else if(coll.gameObject.tag == "Bounce")
		{
			// A side hit on a bouncer stuns with knockback. A top hit adds an upward impulse of
			// 1.5 × jumpSpeed, which is 9 by default.
			foreach(ContactPoint2D contact in coll.contacts)
			{
				if(Mathf.Abs(contact.normal.x) > Mathf.Abs(contact.normal.y))
				{
					Stun();
					return;
				}
			}
			
			isJumping = true;
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0,jumpSpeed * 1.5f), ForceMode2D.Impulse);
		}
		else if(coll.gameObject.tag == "Meteor")
		{
			isJumping = false;
			jumpCount = 0;
			ramCount = 0;
		}
	}

	/// <summary>
	/// Ends the 0.5 s grace window that blocks Die and the stay-trigger death.
	/// </summary>
	void disableRevive()
	{
		isRevive = false;
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == Tags.Danger)
		{
			// Smoke needs shield level 1 or higher; every other danger needs 2 or higher. A
			// shielded hit from another danger name that meets level 2 consumes nothing.
			if(HasShield() && shieldLevel >= (coll.gameObject.name.ToLower().Contains("smoke") ? 1 : 2))
			{
				if(coll.gameObject.name.ToLower().Contains("smoke") && shieldLevel >= 1)
				{
					BlackSmoke.isKnockBack = true;
					DeactivateShield();
					isRevive = true;
					Invoke("disableRevive" , 0.5f);

				}
				if(coll.gameObject.name.ToLower().Contains("dangerblock") && shieldLevel >= 2)
				{
					if(isRevive) return;
					// A dangerblock hit with a shield bounces the goat up through FixedUpdate and
					// restores its air actions.
					bounceFromLava = true;

						isRevive = true;

					jumpCount = 0;
					ramCount = 0;
					
					DeactivateShield();

					Invoke("disableRevive" , 0.5f);
				}
				
			}
			else
			{
				if(coll.gameObject.name.ToLower().Contains("smoke"))
				{
					anim.SetBool("DeadSmoke", true);
				}
				else
				{
					anim.SetBool("DeadFall", true);
				}
				// LoseMoney runs before Die because it returns early once the state is Dead.
				LoseMoney(true);
                Die(false);
                		
			}
		}
        else if (coll.gameObject.tag == Tags.DangerContinue)
        {
            Die(true);
        }
        else if (coll.gameObject.tag == Tags.Slowing)
		{
			isEnvironmentSlow = true;
		}
        else if (coll.gameObject.tag == Tags.Ground || coll.gameObject.tag == Tags.Collapser)
        {
            isJumping = false;
            jumpCount = 0;
            ramCount = 0;

            if (leftTrailEmittor != null && rightTrailEmittor != null)
            {
                leftTrailEmittor.emit = true;
                rightTrailEmittor.emit = true;
            }
			Invoke("KillTrail", 2f);
        }
	}

	void OnTriggerStay2D(Collider2D coll)
	{
		if(coll.gameObject.tag == Tags.Danger)
		{
			// The shield is not checked here, so staying in danger after the grace window ends
			// still kills.
			if(goatState != GoatState.Dead && !isRevive)
			{
				if(coll.gameObject.name.ToLower().Contains("smoke"))
				{
					anim.SetBool("DeadSmoke", true);
				}
				else
				{
					anim.SetBool("DeadFall", true);
				}
				LoseMoney(true);
				Die(false);
			}
		}
	}

	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag == Tags.Slowing)
		{
			isEnvironmentSlow = false;
		}
	}

	public void Reset(bool isContinue = false)
	{

		// Cancels every pending Invoke on this component, including GameOver, EndShakeOff and
		// power-up ends, before GoGoatGo is re-armed below.
		CancelInvoke();
        haveToDie = false;
		isRevive = false;
		shieldActive = false;
		platinumActive = false;
		shieldEffect.SetActive(false);
		DeactivateGuitarSpin();
		DeactivatePickupMagnet();
		DeactivatePlatinumRecords();
		DeactiveRiff();
		EndRage();
		GameObject.FindGameObjectWithTag(Tags.MainCamera).GetComponent<CameraMovement>().freezeXY = false;

		anim.SetBool("Dead", false);
		anim.SetBool("DeadSmoke", false);
		anim.SetBool("DeadFall", false);
		anim.SetBool("DeadSmoosh", false);
		anim.SetBool("DeadSpike", false);
		anim.SetBool("Stunned", false);
		anim.SetBool("Jumping", false);
		anim.SetBool("Ramming", false);
		anim.SetBool("Slide", false);
		anim.SetBool("EnemyTumble", false);
		anim.SetBool("Carried", false);
		GetComponent<Rigidbody2D>().gravityScale = 1;
		wallSmack = false;

		anim.SetFloat("Speed", 0);
		transform.localScale = new Vector3(1,1,1);
		gameObject.layer = Layers.RegularGoat;
		// Put to sleep until GoGoatGo wakes it.
		GetComponent<Rigidbody2D>().Sleep();

		if(!isContinue)
		{
			bool hasCheckpointSpawn = false;
			// A saved position of Vector3.zero means none, so the goat spawns at startPos.
			if(GoatGameController.GetInstance().IsMinigame || GoatGameController.GetInstance().GetSavedPlayerPosition() == Vector3.zero)
			{
				transform.position = startPos;
			}
			else
			{
				transform.position = GoatGameController.GetInstance().GetSavedPlayerPosition();
				hasCheckpointSpawn = true;
				// Spawn invincibility applies only when the checkpoint differs from the level
				// start.
				if(transform.position != startPos)
				{
					startFlashTimer = startingInvicibilityDuration;
				}			
			}

			GameObject.FindGameObjectWithTag(Tags.ModuleController).GetComponent<ModuleController>().ResetModules();
			Camera.main.GetComponent<CameraMovement>().ResetCamera();
			
			if(hasCheckpointSpawn)
			{
				SpawnCheckpoint(true);
			}										
		}
		else
		{
			// A continue keeps the current position, resets black smoke and grants a level 1
			// shield, which covers smoke only.
			GameObject.FindGameObjectWithTag(Tags.ModuleController).GetComponent<ModuleController>().ResetBlackSmoke(true);
            ActivateShield(1);


        }

		if(GoatGameController.GetInstance().IsMinigame)
		{
			GameObject music = GameObject.FindGameObjectWithTag(Tags.Music);
			if(music != null)
			{
				music.GetComponent<LoadChallengeMusic>().RestartMusic();
			}
		}

		// WarmUp makes Die, SmooshDeath and SpikeDeath ignore calls until GoGoatGo runs.
		goatState = GoatState.WarmUp;

		Invoke("GoGoatGo", 0.5f);
		transform.GetComponent<Rigidbody2D>().isKinematic = false;
		isReset = true;

		//reset ram state
		ramCurrentCoolDownTime = ramCoolDownTime;
		DragControllrer.goatRam = false;
		DragControllrer.goatJump = false;
		DragControllrer.isHold = false;
		RamEffect.SetActive(false);
		isRamming = false;
		isJumping = false;
		ramCount = 0;
		jumpCount = 0;
		Time.timeScale = 1;

		// Outside tutorials and minigames, a first checkpoint is recorded when none exists yet.
		if(!CampaignManager.GetInstance().CurrentGoal.IsTutorial && !GoatGameController.GetInstance().IsMinigame && !GoatGameController.GetInstance().HasCheckpoint)
		{
			GoatGameController.GetInstance().AddCheckpoint(true);
		}

		coinPool.ResetCoins();
	}

	/// <summary>
	/// Restores gravity and the air actions, ends a wall slide and shows trails for 2 s.
	/// </summary>
	public void RefreshGround()
	{
		GetComponent<Rigidbody2D>().gravityScale = 1;
		isJumping = false;
		jumpCount = 0;
		ramCount = 0;
		if(leftTrailEmittor != null && rightTrailEmittor != null)
		{
			leftTrailEmittor.emit = true;
			rightTrailEmittor.emit = true;
		}

		if(wallSmack)
		{
			wallSmack = false;
			anim.SetBool("Slide", false);
		}

		anim.SetBool("EnemyTumble", false);
		Invoke("KillTrail", 2f);
	}

	/// <summary>
	/// A death spends 15 and drops 7 coins; a hit spends 5 and drops 5. Nothing happens if the goat
	/// is dead, in a tutorial, or has no currency.
	/// </summary>
	public void LoseMoney(bool death)
	{
		if(goatState == GoatState.Dead || CampaignManager.GetInstance().CurrentGoal.IsTutorial)
		{
			return;
		}

		if(PlayerData.SoftCurrency <= 0)
		{
			return;
		}

		if(death)
		{
			PlayerData.SpendSoftCurrency(15);
			GenerateMoney(7, transform.position, true);
		}
		else
		{
			PlayerData.SpendSoftCurrency(5);
			GenerateMoney(5, transform.position, true);
		}



	}

	/// <summary>
	/// Returns false if the goat is Dead or already twisting. Otherwise it ends any ram, zeroes
	/// speed and pins the body, made kinematic, at the tornado core.
	/// </summary>
	public bool TornadoGrab(Vector3 corePos)
	{
		if(goatState == GoatState.Dead || goatState == GoatState.Twist)
		{
			return false;
		}
		isTwistOnAir = false;
		goatState = GoatState.Twist;

		isRamming = false;
		RamEffect.SetActive(false);
		shouldRam = false;
		shouldJump = false;
		anim.SetFloat("Speed", 0);
		setSpeed = 0;
		Camera.main.GetComponent<CameraMovement>().SetSlowCamera();

		transform.GetComponent<Rigidbody2D>().isKinematic = true;
		transform.position = corePos;
		
		anim.SetBool("EnemyTumble", true);

		twistTime = Time.time;
		audioController.PlaySuckedIntoTornado();
		return true;
	}

	/// <summary>
	/// Makes the body dynamic again with the fling velocity, enters Ready and restores both air
	/// actions.
	/// </summary>
	public void TornadoRelease(Vector2 flingVec)
	{
		transform.localScale = new Vector3(1f,1f,1f);
		transform.GetComponent<Rigidbody2D>().isKinematic = false;
		
		twistTime = Time.time;
		GetComponent<Rigidbody2D>().velocity = flingVec;
		
		isRamming = false;
		shouldRam = false;
		goatState = GoatState.Ready;
		anim.SetBool("EnemyTumble", true);
		
		isTwistOnAir = true;

		jumpCount = 0;
		ramCount = 0;
	}


	/// <summary>
	/// Ignored while already Stunned. With knockback, it pushes back by stunBackForce and enters
	/// Stunned. Without it, it queues a tumble and scales speed by
	/// obstacleContactSpeedDecreasePerc.
	/// </summary>
	public void Stun(bool forceBack = true)
	{
		if(goatState != GoatState.Stunned)
		{
			isRamming = false;
			shouldRam = false;
			RamEffect.SetActive(false);

			if(audioController != null)
			{
				audioController.PlayTumbleEffect();
			}
			LoseMoney(false);

			if(forceBack)
			{
				GetComponent<Rigidbody2D>().AddForce(new Vector2(-stunBackForce, 0), ForceMode2D.Impulse);
				anim.SetBool("Stunned", true);
				anim.SetFloat("Speed", 0);
				setSpeed = 0;
				goatState = GoatState.Stunned;
				stunnedTimer = 0;
			}
			else
			{
				shouldTumble = true;
				setSpeed *= obstacleContactSpeedDecreasePerc;
			}
		}
	}

	public void cornerContact(bool stun, Vector2 Bounce)
	{
	}

	/// <summary>
	/// Gravity 0 keeps the goat from falling while carried. Update runs no movement logic in
	/// Grabbed.
	/// </summary>
	public void Grab()
	{
		anim.SetBool("Carried", true);
		goatState = GoatState.Grabbed;
		isRamming = false;
		isJumping = false;
		RamEffect.SetActive(false);
		GetComponent<Rigidbody2D>().gravityScale = 0;
	}

	public bool IsGrabbed()
	{
		return goatState == GoatState.Grabbed;
	}

	public void ReleaseGrab()
	{
		anim.SetBool("Carried", false);
		anim.SetBool("EnemyTumble", true);
		goatState = GoatState.Ready;
		// Scales horizontal speed by seagullFlingMultiplier and zeroes vertical speed: 4 becomes
		// 6. Gravity returns seagullFlingFlyTime later, so the goat glides flat until then.
		GetComponent<Rigidbody2D>().velocity = new Vector3(seagullFlingMultiplier * GetComponent<Rigidbody2D>().velocity.x, 0);
		Invoke("ReleaseGrabAddGravity", seagullFlingFlyTime); 
	}

	public void ReleaseGrabAddGravity()
	{
		GetComponent<Rigidbody2D>().gravityScale = 1;
	}

	/// <summary>
	/// Ignored during a wall slide. Otherwise it refreshes the ground state before applying the
	/// velocity, so the counts reset first.
	/// </summary>
	public void Bounce(Vector2 velocity)
	{
		if(!wallSmack)
		{
			RefreshGround();
			isJumping = true;
			GetComponent<Rigidbody2D>().velocity = velocity;
			
		}
	}

	public bool HasShield()
	{
		return shieldActive;
	}

	/// <summary>
	/// True only for an active shield of level 3 or higher.
	/// </summary>
	public bool HasNonLethalDestoryShield()
	{
		if(shieldActive)
		{
			if(shieldLevel >= 3)
			{
				return true;
			}
		}
		return false;
	}


	public bool HasInvicibility()
	{
		if(startFlashTimer > 0)
		{
			return true;
		}

		return rageMode;
	}

	public void ActivateShield(int level)
	{
		shieldLevel = level;
        shieldlvl = level;
		shieldActive = true;
		if(level >= 5)
		{
			shieldLife = 2;
		}
		else
		{
			shieldLife = 1;
		}
		shieldEffect.SetActive(true);
		audioController.PlayHeadphonesEffect();
	}

	/// <summary>
	/// Removes one layer. A level 5 shield survives two calls (2→1→0) and drops on the third, level
	/// 4 drops on the second, and lower levels drop on the first.
	/// </summary>
	public void DeactivateShield()
	{
		if(shieldLevel >= 5 && shieldLife == 2)
		{
			shieldLife = 1;
		}
		else if(shieldLevel >= 4 && shieldLife == 1)
		{
			shieldLife = 0;
		}
		else
		{
			shieldActive = false;
			shieldEffect.SetActive(false);

			GameObject powerupMoon = GameObject.FindGameObjectWithTag(Tags.PowerupMoon);
			if(powerupMoon != null)
			{
				powerupMoon.GetComponent<PowerupMoon>().QuickDeactivateMoon();
			}
		}
	}

	/// <summary>
	/// Plays the smoosh animation and switches to the dead-goat layer. It leaves goatState
	/// unchanged.
	/// </summary>
	public void SmooshDeath()
	{
		if(goatState == GoatState.Dead || goatState == GoatState.WarmUp || isRevive)
		{
			return;
		}
        anim.SetBool("DeadSmoosh", true);
        gameObject.layer = Layers.DeadGoat;
	}

	public void SetDeathVelocity(Vector2 _velocity)
	{
		GetComponent<Rigidbody2D>().velocity = _velocity;
	}

	public void SpikeDeath()
	{
		if(goatState == GoatState.Dead || goatState == GoatState.WarmUp || isRevive)
		{
			return;
		}
		anim.SetBool("DeadSpike", true);
    }

	public GoatState GetGoatState()
	{
		return goatState;
	}

	/// <summary>
	/// Ignored when already Dead, in WarmUp, or during the revive grace. GameOver follows 1.5 s
	/// later unless Reset cancels it.
	/// </summary>
	public void Die(bool canContinue = true)
	{
		if(goatState == GoatState.Dead || goatState == GoatState.WarmUp || isRevive)
		{
			return;
		}

		if(audioController != null)
		{
			audioController.PlayDeath();
		}
		
		GoatGameController.GetInstance().CanContinue = canContinue;
		
		GameObject powerupMoon = GameObject.FindGameObjectWithTag(Tags.PowerupMoon);
		if(powerupMoon != null)
		{
			powerupMoon.GetComponent<PowerupMoon>().ResetEclipse();
		}
		
		Camera.main.GetComponent<CameraMovement>().freezeXY = true;
		
		if(rightTrailEmittor != null && leftTrailEmittor != null)
		{
			leftTrailEmittor.emit = false;
			rightTrailEmittor.emit = false;
		}
		
		anim.SetBool("Dead", true);
		goatState = GoatState.Dead;
		isRamming = false;
		isJumping = false;
		RamEffect.SetActive(false);
		
		Invoke("GameOver", 1.5f);
		
		DragControllrer.goatJump = false;
		DragControllrer.goatRam = false;
		DragControllrer.isHold = false;
		
		
		if(GetComponent<PickupMagnet>() != null)
		{
			GetComponent<PickupMagnet>().ShutOff();
		}
		EndRage();
	}

	void GameOver()
	{
		GoatGameController.GetInstance().GameOver();
	}
	
	public void Jump()
	{
		if(goatState == GoatState.Dead)
		{
			return;
		}

		// During guitar spin, jumping stops once the goat is more than maxGuitarSpinHeight above
		// the current module's start.
		if(guitarSpinActive)
		{	
			Module playerModule = GameObject.FindGameObjectWithTag(Tags.ModuleController).GetComponent<ModuleController>().GetPlayerModule().GetComponent<Module>();
			float startPlatformHeight = playerModule.start.transform.position.y;
			if(transform.position.y > startPlatformHeight + maxGuitarSpinHeight)
			{
				return;
			}
		}
		
		// Guitar spin and wall slides bypass the two-jump limit. Jumping ends any ram at once.
		if(jumpCount < 2 || guitarSpinActive || wallSmack)
		{
            shouldJump = true;
            jumpCount++;
            isRamming = false;
            RamEffect.SetActive(false);
        }
    }

    public void RamRight()
	{
		// Restores the full ram duration, so UpdateSwipeRam must be called after this to shorten
		// it.
		currentRamTime = ramTime;
		float currentRot = transform.rotation.eulerAngles.z;
		Debug.Log(currentRot);
		// Direction follows the current tilt: at 30° it is (0.87, 0.5).
		Vector2 dir = new Vector2(Mathf.Cos( currentRot * Mathf.Deg2Rad), Mathf.Sin(currentRot * Mathf.Deg2Rad));
		Ram(dir);
	}

	public void RamDown()
	{
		Ram(Vector2.up * -1);
	}

	public void Ram(Vector2 ramVector)
	{
		if(goatState == GoatState.Dead)
		{
			return;
		}

		if(ramCount < 2 && ramCurrentCoolDownTime >= ramCoolDownTime)
		{
			if(wallSmack)
			{
				wallSmack = false;
				anim.SetBool("Slide", false);
			}


			// Backward components are clipped to 0, so rams never push left. RamDown's (0, -1)
			// passes through unchanged.
			ramVector.x = Mathf.Max(0 , ramVector.x);
			currentRamVector = ramVector.normalized * ramSpeedForward;
			shouldRam = true;
			ramCount++;
						
		}
		else
		{
			Debug.Log("COOL DOWN");
		}


	}

	public void EndRam()
	{
		isRamming = false;
		RamEffect.SetActive(false);
	}

	public void BeginSlow()
	{
		isSlow = true;
	}

	public void EndSlow()
	{
		isSlow = false;
	}

	public bool IsRamming()
	{
		return isRamming;
	}

	public float GetCurrentSpeed()
	{
		return currentSpeed;
	}

	public void TryGenerateMoney(Vector3 location)
	{
		// Random.Range(0,100) yields 0..99, so a chance of N succeeds N+1 times in 100. It then
		// drops 1 to 3 coins.
		int numGenerated = Random.Range(0,100);
		if(numGenerated <= TuningData.GeneratedCoinChancePerc)
		{
			int numCoin = Random.Range(1,4);
			GenerateMoney(numCoin, location);
		}
	}

	public void GenerateMoney(int coinCount, Vector3 location, bool ignorePlatinum = false)
	{
		// Stops early once the pool returns no coin.
		for(int i = 0; i < coinCount; i++)
		{
			GameObject coin = coinPool.GetCoin();
			if(coin == null)
			{	
				return;
			}
			
			coin.transform.position = location;
			coin.SetActive(true);
			coin.GetComponent<Pickup>().ResetCoin(ignorePlatinum);
		}
	}

	public void AddScore(float points)
	{
		GoatGameController.GetInstance().AddScore(points);
	}

	/// <summary>
	/// The attachment loses its physics and collider and rides as a child. The list count slows the
	/// goat in Update.
	/// </summary>
	public void AddAttachment(GameObject attachment)
	{
		attachements.Add(attachment);
		Destroy(attachment.GetComponent<Rigidbody2D>());
		attachment.transform.parent = transform;
		attachment.GetComponent<Collider2D>().enabled = false;
	}

	public void Swipe()
	{
		// Reads the drag controller's flags: jump first, then ram, otherwise any ram ends.
		if(DragControllrer.goatJump)
		{
			Jump();
		}
		else if (DragControllrer.goatRam)
		{
			RamRight();
		}
		else
		{
			EndRam();
		}
	}
	
	public void UpdateSwipeRam(float perc)
	{
		// Clamps to 0.25–1, so with ramTime 1 a swipe of 0.4 rams for 0.4 s and a swipe of 0.1
		// rams for 0.25 s.
		perc =  Mathf.Clamp(perc , 0.25f , 1);
	    currentRamTime = ramTime * perc;
        Debug.Log("Swipe perc: " + perc);
        Debug.Log("Current ram time: " + currentRamTime);
    }

	public void StartRage(float duration)
	{
		// Cancelling the pending end means a second pickup restarts the full duration.
		CancelInvoke("EndRage");
		rageMode = true;
		PUPRage.SetActive(true);
		Invoke("EndRage", duration);
		audioController.PlayRageEffect();

	}

	void EndRage()
	{
		PUPRage.SetActive(false);
		rageMode = false;
	}

	public void ActivatePickupMagnet(float duration)
	{
		CancelInvoke("DeactivatePickupMagnet");
		GetComponent<PickupMagnet>().TurnOn(duration);

		PUPShades.SetActive(true);
		Invoke("DeactivatePickupMagnet", duration);
		audioController.PlayShadesEffect();
	}

	public void DeactivatePickupMagnet()
	{
		PUPShades.SetActive(false);
	}

	public void ActivateGuitarSpin(float duration)
	{
		CancelInvoke("DeactivateGuitarSpin");
		guitarSpinActive = true;
		PUPSpin.SetActive(true);
		Invoke("DeactivateGuitarSpin", duration);
		audioController.PlaySpinEffect();


	}

	public void DeactivateGuitarSpin()
	{
		PUPSpin.SetActive(false);
		guitarSpinActive = false;
	}

	public void ActivatePlatinumRecords(float duration)
	{
		CancelInvoke("DeactivatePlatinumRecords");
		platinumActive = true;
		PUPPlatinum.SetActive(true);
		// Converts only the gold records that exist at activation.
		GameObject[] pickups = GameObject.FindGameObjectsWithTag(Tags.Pickup);
		foreach(GameObject pickup in pickups)
		{
			Pickup comp = pickup.GetComponent<Pickup>();
			if(comp != null)
			{
				if(comp.pickupType == Pickup.PickupType.GoldRecord)
				{
					comp.ConvertToPlatinum();
				}
			}
		}
		audioController.PlayPlatinumEffect();
		Invoke("DeactivatePlatinumRecords", duration);
	}

	public bool PlatinumIsActive()
	{
		return platinumActive;
	}

	public void DeactivatePlatinumRecords()
	{
		platinumActive = false;
		PUPPlatinum.SetActive(false);

		// Converts every platinum record back to gold.
		GameObject[] pickups = GameObject.FindGameObjectsWithTag(Tags.Pickup);
		foreach(GameObject pickup in pickups)
		{
			Pickup comp = pickup.GetComponent<Pickup>();
			if(comp != null)
			{
				if(comp.pickupType == Pickup.PickupType.PlatinumRecord)
				{
					comp.ConvertBackToGold();
				}
			}
		}
	}

	public void ActivateRiff(float duration)
	{
		CancelInvoke("DeactiveRiff");
		PUPRiff.SetActive(true);
		// Makes every note tagged EvilMusicNote harmless; DeactiveRiff reverses this.
		GameObject[] notes = GameObject.FindGameObjectsWithTag(Tags.EvilMusicNote);
		foreach(GameObject note in notes)
		{
			note.GetComponent<MusicNote>().MakeHarmless();
		}

		Invoke("DeactiveRiff", duration);
	}
	
	public void DeactiveRiff()
	{
		PUPRiff.SetActive(false);
		GameObject[] notes = GameObject.FindGameObjectsWithTag(Tags.EvilMusicNote);
		foreach(GameObject note in notes)
		{
			note.GetComponent<MusicNote>().MakeNotHarmless();
		}
	}

	public void SpawnCheckpoint(bool placed = false)
	{
		// Places the flag at the saved checkpoint under the object controller.
		GameObject checkpoint = (GameObject)Instantiate(checkpointFlag, GoatGameController.GetInstance().GetSavedPlayerPosition(), Quaternion.identity);
		checkpoint.transform.parent = GameObject.FindGameObjectWithTag(Tags.ObjectController).transform;
		checkpoint.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		if(placed)
		{
			checkpoint.GetComponent<Animator>().SetBool("Placed", true);
		}
	}

	void OnGUI()
	{
	}
}
