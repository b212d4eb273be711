/*
 * Falling hazard that resolves a hit on the goat in a fixed order: an active shield is used up
 * first, then invincibility or ramming from roughly above removes the meteor, and otherwise the
 * goat is crushed. After a crush, Update keeps copying the meteor's velocity onto the dead goat.
 * Ground contact removes the meteor, and enemy contact destroys the enemy. removeMeteor waits
 * briefly, hides the meteor, shows the explosion, offers money at the spot and destroys it.
 */
using UnityEngine;
using System.Collections;

public class Meteor : MonoBehaviour {
	public GameObject explosionEffect;
	public float offsetDanger;
	public GameObject shadow1;
	private Camera mainCamera;
	private Vector3 dangerSignPosition;
	private bool playedEffect = false;
	private GoatControls goat;
	/// <summary>
	/// While true, Update feeds this meteor's velocity to the crushed goat each frame; removeMeteor
	/// resets it.
	/// </summary>
	private bool capturedGoat = false;
	// Use this for initialization
	void Start () {
		mainCamera = GameObject.FindGameObjectWithTag (Tags.MainCamera).GetComponent<Camera>();
		shadow1.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		if(capturedGoat){
			goat.SetDeathVelocity(rigidbody2D.velocity);
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == Tags.Player) {
			// playedEffect limits the sound to once per meteor across all collision kinds, and
			// only inside the IsOnscreen band.
			if(!playedEffect && IsOnscreen() ){
				playedEffect = true;
				GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayMeteorEffect();
			}
			GoatControls _Player = coll.gameObject.GetComponent<GoatControls> ( );
			// Ramming counts only when the goat's y is at least the meteor's y minus 0.75, e.g. a
			// meteor at 3.0 accepts a goat at 2.25 or higher.
			if(_Player.HasShield()){
				_Player.DeactivateShield();
				StartCoroutine(removeMeteor());
			}else if(_Player.HasInvicibility() ||
			   (_Player.IsRamming () && coll.gameObject.transform.position.y >= transform.position.y - 0.75f)) {
				StartCoroutine(removeMeteor());
			}else{
				_Player.LoseMoney (true);
				_Player.SetDeathVelocity(rigidbody2D.velocity);
				_Player.SmooshDeath();
				goat = _Player;
				capturedGoat = true;
				_Player.Die (true);
			}
		} 
		else if (coll.gameObject.tag == Tags.Ground) {
			StartCoroutine(removeMeteor());	
			if(!playedEffect && IsOnscreen() ){
				playedEffect = true;
				GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayMeteorEffect();
			}
		} 
		else if(coll.gameObject.tag == Tags.Enemy){
			Destroy(coll.gameObject);
			if(!playedEffect && IsOnscreen() ){
				playedEffect = true;
				GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayMeteorEffect();
			}
		}
	}

	IEnumerator removeMeteor()
	{	
		// Releasing the goat here keeps Update from pushing it during the 0.1 second wait.
		capturedGoat = false;
		goat = null;
		yield return new WaitForSeconds(.1f);
		gameObject.SetActive(false);
		if(explosionEffect != null && !GoatGameController.isLowDevice ) {
			explosionEffect.SetActive(true);		
			explosionEffect.transform.position = transform.position;
			// Moving the explosion under the meteor's parent keeps it from being destroyed along
			// with the meteor.
			explosionEffect.transform.parent = transform.parent;
		}
		GoatControls goatControls = GameObject.FindGameObjectWithTag(Tags.Player).GetComponent<GoatControls>();
		goatControls.TryGenerateMoney(transform.position);
		Destroy (gameObject);			
	}

	/// <summary>
	/// True only for viewport y strictly between 1 and 2 and x below 1.5, i.e. within one screen
	/// height above the view, e.g. (0.5, 1.4).
	/// </summary>
	public bool IsOffscreen(){
		if (mainCamera == null) {
						mainCamera = GameObject.FindGameObjectWithTag (Tags.MainCamera).GetComponent<Camera> ();
				}
		Vector3 characterScreenPos = mainCamera.WorldToViewportPoint( transform.position );
		if(characterScreenPos.y < 2f && characterScreenPos.y > 1f && characterScreenPos.x < 1.5){
			return true;
		}
		return false;
	}
	
	public bool IsOnscreen(){
		if(mainCamera == null){
			mainCamera = GameObject.FindGameObjectWithTag (Tags.MainCamera).GetComponent<Camera>();
		}
		Vector3 characterScreenPos = mainCamera.WorldToViewportPoint( transform.position );
		// Only x is tested, with a 0.1 margin on each side; vertical position is ignored.
		if(characterScreenPos.x < 1.1 && characterScreenPos.x > -0.1){
			return true;
		}
		return false;
	}
	
	void OnDisable(){
	}
}
