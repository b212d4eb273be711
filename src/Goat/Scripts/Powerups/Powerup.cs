/*
 * Handles a power-up the player collects by touch; the object is deactivated on contact. Unless
 * the goat is Dead or Fat, the effect matching powerupType is started on GoatControls. Its
 * strength comes from a TuningData table indexed by the player's upgrade level, and most types
 * also notify a PowerupMoon if one is in the scene. The object is destroyed once it moves past the
 * left edge of the screen.
 */
using UnityEngine;

public class Powerup : MonoBehaviour {
	public const int MaxPowerupLevel = 5;

	public enum PowerupType {
		ShieldPowerup,
		RagePowerup,
		PlatinumRecordsPowerup,
		GuitarRiffPowerup,
		GuitarSpinPowerup,
		ShadesPowerup,
		/// <summary>
		/// Count is not a power-up. It equals the number of entries before it (6).
		/// </summary>
		Count,
	}

	public PowerupType powerupType;

	public GameObject pickupEffect;

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == Tags.Player) {
			ActivatePowerup(coll.gameObject);
			// This runs even when ActivatePowerup returns early for a Dead or Fat goat, so the
			// power-up is used up with no effect.
			gameObject.SetActive(false);
		}
	}
	
	void Update()
	{
		if( IsLeftOfScreen()){
			Destroy(gameObject);
		}
	}
	
	void ActivatePowerup(GameObject player){
		GoatControls _goat = player.GetComponent<GoatControls>();
		GoatControls.GoatState _goatState = _goat.GetGoatState();
		if(_goatState == GoatControls.GoatState.Dead || _goatState == GoatControls.GoatState.Fat){
			return;
		}
		// GetInt returns 0 for a missing key, so the prompt appears on the first qualifying pickup
		// and the stored 1 suppresses it afterwards.
		if(PlayerPrefs.GetInt("POWERUP_TUTORIAL") == 0){
			GameObject.FindGameObjectWithTag(Tags.HUD).GetComponent<HUD>().ShowTutorialPrompt (string.Empty, "TUT_POWERUP", 3f);
			PlayerPrefs.SetInt ("POWERUP_TUTORIAL", 1);
		}
		// The level indexes each TuningData table directly, so every table needs an entry for any
		// level GetPowerupLevel can return. For example, level 2 reads RageLevels[2].
		int _PowerUpLV = PlayerData.GetPowerupLevel(powerupType);
		if(pickupEffect != null){
			Instantiate(pickupEffect, transform.position, pickupEffect.transform.rotation);
		}

		switch(powerupType) {
			case PowerupType.ShieldPowerup:
				// Shield passes the raw level to GoatControls and 0 to the moon, whereas the other
				// moon-notifying types pass the tuned value to both.
				player.GetComponent<GoatControls>().ActivateShield(_PowerUpLV);
				GameObject _MoonObj = GameObject.FindGameObjectWithTag(Tags.PowerupMoon);
				if(_MoonObj != null){
					_MoonObj.GetComponent<PowerupMoon>().ActivateMoon(powerupType, 0);
				}
				break;
			case PowerupType.RagePowerup:
				player.GetComponent<GoatControls>().StartRage(TuningData.RageLevels[_PowerUpLV]);
				GameObject _MoonObj2 = GameObject.FindGameObjectWithTag(Tags.PowerupMoon);
				if(_MoonObj2 != null){
					_MoonObj2.GetComponent<PowerupMoon>().ActivateMoon(powerupType, TuningData.RageLevels[_PowerUpLV]);
				}
				break;
			case PowerupType.GuitarRiffPowerup:
				// Guitar riff is the only type that never notifies the moon.
				player.GetComponent<GoatControls>().ActivateRiff(TuningData.GuitarRiffLevels[_PowerUpLV]);
				break;
			case PowerupType.PlatinumRecordsPowerup:
				GameObject _MoonObj3 = GameObject.FindGameObjectWithTag(Tags.PowerupMoon);
				if(_MoonObj3 != null){
					_MoonObj3.GetComponent<PowerupMoon>().ActivateMoon(powerupType, TuningData.PlatinumRecordLevels[_PowerUpLV]);
				}
				player.GetComponent<GoatControls>().ActivatePlatinumRecords(TuningData.PlatinumRecordLevels[_PowerUpLV]);
				break;
			case PowerupType.ShadesPowerup:
				GameObject _MoonObj4 = GameObject.FindGameObjectWithTag(Tags.PowerupMoon);
				if(_MoonObj4 != null){
					_MoonObj4.GetComponent<PowerupMoon>().ActivateMoon(powerupType, TuningData.ShadesLevels[_PowerUpLV]);
				}
				player.GetComponent<GoatControls>().ActivatePickupMagnet(TuningData.ShadesLevels[_PowerUpLV]);
				break;
			case PowerupType.GuitarSpinPowerup:
				GameObject _MoonObj5 = GameObject.FindGameObjectWithTag(Tags.PowerupMoon);
				if(_MoonObj5 != null){
					_MoonObj5.GetComponent<PowerupMoon>().ActivateMoon(powerupType, TuningData.GuitarSpinLevels[_PowerUpLV]);
				}
				player.GetComponent<GoatControls>().ActivateGuitarSpin(TuningData.GuitarSpinLevels[_PowerUpLV]);
				break;
		}
		
	}
	
	public bool IsLeftOfScreen(){	
		if(Camera.main.WorldToViewportPoint(transform.position).x < -0.1f){
				return true;
		}
		return false;
	}
}
