/*
 * Magnet that, while enabled, pulls every GoldRecord pickup within range toward itself each frame
 * at suctionRate units per second. TurnOn enables it and restarts a single shutoff timer.
 */
using UnityEngine;

public class PickupMagnet : MonoBehaviour {
	public float range = 0;
	public float suctionRate = 0.5f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		GameObject[] pickups = GameObject.FindGameObjectsWithTag(Tags.Pickup);
		foreach(GameObject pickup in pickups){
			var pickupScript = pickup.GetComponent<Pickup>();
			if(pickupScript != null){
				if(pickupScript.pickupType == Pickup.PickupType.GoldRecord){
					Vector3 _direction = transform.position - pickup.gameObject.transform.position;
					if(_direction.magnitude <= range){
						pickup.gameObject.transform.Translate(_direction.normalized * (Time.deltaTime * suctionRate), Space.World);
					}
				}
			}
		}
	}
	
	public void TurnOn(float duration){
		this.enabled = true;
		CancelInvoke ("ShutOff");
		// Cancelling first means repeated pickups extend the effect instead of an earlier timer
		// cutting it short.
		Invoke ("ShutOff", duration);
	}
	
	public void ShutOff(){
		this.enabled = false;
	}
}
