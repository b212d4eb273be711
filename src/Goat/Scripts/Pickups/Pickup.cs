/*
 * Handles a collectible record that is either placed in a level or generated and recycled
 * (wasGenerated). A placed record removes itself at start if the game controller already lists its
 * position, and is destroyed once it goes off the left edge of the screen. A generated record is
 * launched by ResetCoin and cannot be collected while on the Default layer until it has moved far
 * enough. Off-screen it is only deactivated. Collecting one adds 1 currency for gold or 3 for
 * platinum and reports its position to the game controller.
 */
using UnityEngine;
using System;

public class Pickup : MonoBehaviour {
	
	public enum PickupType
	{
		 GoldRecord
		,PlatinumRecord
	}
	
	public PickupType pickupType;
	public Material platMaterial;
	public GameObject pickupEffect;
	public MeshRenderer image;
	public bool wasGenerated = false;
	public bool doneExploding = false;

	private AudioController audioController;
	private Material regMaterial;
	private Vector3 originLocation = Vector3.zero;
	private bool destroyMe = false;

	void Awake() {
		audioController = GameObject.FindGameObjectWithTag (Tags.AudioController).GetComponent<AudioController>();
		regMaterial = image.material;
		if(!wasGenerated){
			var _PickupList = GoatGameController.GetInstance().pickups;
			foreach(Vector3 _Pos in _PickupList){
				// Unity's Vector3 == allows only tiny float differences, so this matches only an
				// entry recorded at essentially this spawn position.
				if(_Pos == transform.position){
					destroyMe = true;
					break;
				}
			}
		} 
	}

	void Start () {
		if(!wasGenerated){
			if(destroyMe){
				Destroy (gameObject);
				return;
			}
			GameObject _Player = GameObject.FindGameObjectWithTag (Tags.Player);
			if(_Player.GetComponent<GoatControls>().PlatinumIsActive()){
				ConvertToPlatinum ();
			}
			InvokeRepeating("CheckOffscreen", .5f, .5f);
		}
	}

	//Called when generated coin is gathered
	//Passive setting used when you can't convert a coin to the platinum state
	public void ResetCoin(bool ignorePlatinum = false){
		if(wasGenerated){
			GameObject _Player = GameObject.FindGameObjectWithTag (Tags.Player);
			if(!ignorePlatinum && _Player.GetComponent<GoatControls>().PlatinumIsActive()){
				ConvertToPlatinum ();
			}
			else{
				ConvertBackToGold();
			}
			// The origin is taken before the random offset, so the offset already counts toward
			// the 1.75 squared-distance threshold in Update.
			originLocation = transform.position;
			//Temporarily set to be unable to collect right when it's released
			gameObject.layer = Layers.Default;
			rigidbody2D.isKinematic = false;
			collider2D.isTrigger = false;
			doneExploding = false;
			// Random.value lies in [0,1], so the modulo leaves values below 1 unchanged and turns
			// 1 into 0. For example, 0.6 shifts the record by (0.3, 0.6) before the extra (1.5, 2)
			// velocity is added.
			float _Randomness = UnityEngine.Random.value % 1f;
			transform.position += new Vector3(_Randomness / 2f, _Randomness, 0f);
			rigidbody2D.velocity += new Vector2(1.5f, 2f);
			rigidbody2D.fixedAngle = true;
		}
		if(!IsInvoking("CheckOffscreen")){
			InvokeRepeating("CheckOffscreen", .5f, .5f);
		}
	}
	
	public void CheckOffscreen () {
		if( IsLeftOfScreen() ){
			if(wasGenerated){
				//Note that generated pickups are NOT destroyed to save loading time instead
				//they are recycled
				gameObject.SetActive(false);
				CancelInvoke();
			}
			else{
				Destroy(gameObject);
			}
		}
	}

	void Update () {
		if(wasGenerated){
			Vector3 _Dist = originLocation - transform.position;
			float _DistMag = _Dist.sqrMagnitude;
			//Check if it has moved far enough from its origin
			if(_DistMag >= 1.75f){
				doneExploding = true;
				gameObject.layer = Layers.Coin;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == Tags.Player) {
			Activate (coll.gameObject.GetComponent<GoatControls>());
		}
	}
	
	void OnCollisionStay2D(Collision2D coll) {
		if(wasGenerated){
			if(coll.gameObject.tag == Tags.Player){
				// A record still in flight can be collected early only once its horizontal
				// velocity is exactly zero.
				if(doneExploding || rigidbody2D.velocity.x == 0f){
					Activate(coll.gameObject.GetComponent<GoatControls>());
				}
			}
			else if(rigidbody2D.velocity == Vector2.zero){
				rigidbody2D.isKinematic = true;
				collider2D.isTrigger = true;
			}
		}
	}

	void Activate (GoatControls goat) {
		audioController.PlayRecordEffect();
		if(pickupEffect != null && !GoatGameController.isLowDevice ) {
			pickupEffect.SetActive(true);
			pickupEffect.transform.position = transform.position;
			pickupEffect.transform.parent = transform.parent;
		}
		GoatGameController.GetInstance().PickupRetrieved(transform.position);
		switch(pickupType) {
			case PickupType.GoldRecord:
				PlayerData.AddSoftCurrency(1);
				GoatGameController.GetInstance().CollectedCoins += 1;
				break;
			case PickupType.PlatinumRecord:
				PlayerData.AddSoftCurrency(3);
				GoatGameController.GetInstance().CollectedCoins += 3;
				break;
		}
		// Deactivating lets generated records be reused. CancelInvoke stops CheckOffscreen, which
		// ResetCoin starts again.
		gameObject.SetActive(false);
		//Stop the invokes
		CancelInvoke();
	}
	
	public void ConvertToPlatinum(){
		pickupType = PickupType.PlatinumRecord;
		image.material = platMaterial;
	}
	
	public void ConvertBackToGold(){
		pickupType = PickupType.GoldRecord;
		image.material = regMaterial;
	}

	public bool IsLeftOfScreen(){	
		// A viewport x below -0.1 means more than a tenth of the screen width past the left edge.
		if(Camera.main.WorldToViewportPoint(transform.position).x < -0.1f){
				return true;
		}
		return false;
	}
}
