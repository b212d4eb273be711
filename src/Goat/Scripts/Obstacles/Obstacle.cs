/*
 * Obstacle behaviour configured by inspector flags, with virtual hooks for subclasses. Each player
 * collision first adds damage and may terminate the obstacle, then settles the outcome in priority
 * order: ramming, invincibility, shield, killsOnRam, top hits, and finally fatal, stun or landing.
 * Trigger contacts use a shorter order with no damage. Terminate destroys the object, plays either
 * its own clip or the default smash, and releases death puffs unless the device is flagged low.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour 
{
	public float health = 0;
	public float damagePerHit = 0;
	public float damagePerPlayerHit = 0;
	public bool isFatal = false; // Instant Death
	public bool alwaysStun = false;
	public bool isRammable = true;
	public bool killsOnRam = false;
	public bool isHarmless = false;
	public bool noStunOnTop = false;
	public bool spikeDeath = false;
	public GameObject deathPuff1;
	public GameObject deathPuff2;
	public AudioClip deathSound;
	/// <summary>
	/// A health of 0 disables damage; e.g. with health 3 and damagePerPlayerHit 1, the third player
	/// hit terminates before any other check.
	/// </summary>
	private float damage = 0; // Since the upgrades are so powerful, obstacles will have health
	
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == Tags.Player) {
			damage += damagePerPlayerHit;
			if(damage >= health && health != 0){
				Terminate();
				return;
			}
			Hit ();
			GoatControls _Player = coll.gameObject.GetComponent<GoatControls> ( );
			// A ram on a rammable obstacle outranks every other rule: the goat dies only for
			// killsOnRam without invincibility, and otherwise may drop money.
			if(IsRammable() && _Player.IsRamming()){
				if(killsOnRam && !_Player.HasInvicibility()){
					// Only if goat was not invincible, take away coins
					_Player.LoseMoney(true);
					_Player.Die (true);
				}else{
					_Player.TryGenerateMoney (transform.position);
				}
				Terminate();
				return;
			}
			else if(_Player.HasInvicibility ()) {
				Terminate();
				return;
			}
			else if (_Player.HasShield()) {
				// A non-fatal obstacle breaks against a non-lethal-destroy shield without spending
				// it; otherwise a harmful one costs the shield, and a harmless one does nothing.
				if(!IsFatal() && _Player.HasNonLethalDestoryShield()){
					Terminate();
				}
				else if( ! isHarmless){
					_Player.DeactivateShield();
					Terminate();
				}
				return;
			}
			else if(killsOnRam && _Player.IsRamming()){
				if (_Player.HasInvicibility ()) {
					Terminate();
					return;
				}
				if(_Player.HasShield ()){
					_Player.DeactivateShield();
					Terminate ();
					return;
				}
				//Manually lose money and die
				_Player.LoseMoney(true);
				_Player.Die(true);
				Terminate();
				return;
			}
			else if(noStunOnTop){
				//do not stun if he is hit from the top
				Vector2 _velocity = coll.gameObject.rigidbody2D.velocity.normalized;
				// Uses the normalized velocity, e.g. (0.3, -0.95) is ignored since 0.95 > 0.6,
				// while (0.6, -0.8) carries on since 0.8 < 1.2.
				if(Mathf.Abs(_velocity.y) > Mathf.Abs(_velocity.x) * 2) {
					//Ignore mostly vertical collisions
					return;
				}
			}
			if (isFatal) {
				if(spikeDeath){
					_Player.SpikeDeath();
				}
				else{
					_Player.SmooshDeath();
				}
				_Player.LoseMoney(true);
				_Player.Die(true);
			} else if (alwaysStun) {
				if(_Player.HasNonLethalDestoryShield()){
					Terminate ();
				}
				else{
					_Player.Stun(false);
					gameObject.layer = LayerMask.NameToLayer("DeadStuff");
				}
			}
			else{
				//Refresh the player's ground state when landing on top
				foreach (ContactPoint2D _point in coll.contacts) {
					// A normal within about 45 degrees of straight down (dot above 0.7) counts as
					// a landing; one such contact suffices.
					if (Vector2.Dot(_point.normal, Vector2.up * -1f) > 0.7f){
						_Player.RefreshGround();
						break;
					}
				}
			}

		} else {
			damage += damagePerHit;
			// With no return here, OtherHit still runs even when the damage has just terminated
			// the obstacle.
			if(damage >= health && health != 0){
				Terminate();
			}
			OtherHit(coll);
		}
	}
	
	/// <summary>
	/// Catches a ram that starts while already touching; the Dead check keeps a killsOnRam obstacle
	/// from calling Die again.
	/// </summary>
	void OnCollisionStay2D(Collision2D coll) {
		if (coll.gameObject.tag == Tags.Player) {
			GoatControls _Player = coll.gameObject.GetComponent<GoatControls> ( );
			if(IsRammable() && _Player.IsRamming()){
				if(killsOnRam && _Player.GetGoatState() != GoatControls.GoatState.Dead){
					_Player.LoseMoney(true);
					_Player.Die (true);
				}
				Terminate();
				return;
			}
		}
	}
	
	protected virtual void PlayerHit(Collision2D coll){
		
	}
	
	protected virtual void OtherHit(Collision2D coll){
		
	}
	
	protected virtual void OtherTriggerHit(Collider2D coll){
		
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == Tags.Player) {
			Hit ();
			GoatControls _goat = coll.gameObject.GetComponent<GoatControls> ( );
			if(IsRammable() && _goat.IsRamming()){
				Terminate();
				return;
			}
			else if(_goat.HasShield ()) {
				if(!IsFatal() && _goat.HasNonLethalDestoryShield()){
					Terminate();
				}
				else{
					_goat.DeactivateShield();
				}
				return;
			}
			else if(_goat.HasInvicibility ()) {
				return;
			}
			else if (IsFatal()) {
				_goat.Die(true);
			} else {
				// Trigger hits pass true to Stun, whereas the alwaysStun collision path passes
				// false.
				_goat.Stun(true);
			}
		} else {
			OtherTriggerHit(coll);
		}
	}
	
	public virtual bool IsFatal()
	{
		return isFatal;
	}
	
	public virtual bool IsStun()
	{
		return !isFatal;
	}
	
	public virtual bool IsRammable()
	{
		return isRammable;
	}
	
	public virtual void Hit()
	{
	}
	
	// Destroy the Obstacle
	public virtual void Terminate()
	{
		// Destroy takes effect at the end of the frame, so the position and parent read below are
		// still valid.
		Destroy(gameObject);
		if(deathSound == null){
			if(GameObject.FindGameObjectWithTag(Tags.AudioController) != null){
				GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlaySmashWood();
			}
		}else{
			NGUITools.PlaySound (deathSound);
		}
		// Low devices get the sound but skip the puffs.
		if(GoatGameController.isLowDevice){
			return;
		}
		if(deathPuff1 != null){
			deathPuff1.SetActive(true);
			deathPuff1.transform.position = transform.position;
			deathPuff1.transform.parent = transform.parent;
		}
		if(deathPuff2 != null){
			deathPuff2.SetActive(true);
			deathPuff2.transform.position = transform.position;
			deathPuff2.transform.parent = transform.parent;
		}
	}
}
