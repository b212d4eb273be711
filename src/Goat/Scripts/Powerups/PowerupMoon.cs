/*
 * Shows the power-up name on the moon; with a positive duration it also starts the eclipse tint
 * and hides the moon after that time.
 */
using UnityEngine;

public class PowerupMoon : MonoBehaviour {
	public GameObject moon;
	public UILabel label;
	public TintAdjuster tint;

	public void ActivateMoon(Powerup.PowerupType type, float duration) {
		// Cancels a pending hide so the last power-up's timer does not cut this one short.
		CancelInvoke("QuickDeactivateMoon");
		moon.SetActive(true);
		label.text = Localization.Get("POWERUP_NAME_" + (int)type);
		if (duration > 0) {
			if (tint != null) {
				tint.ActivateEclipse(duration);
			}
			Invoke("QuickDeactivateMoon", duration);
		}
	}

	public void QuickDeactivateMoon() {
		CancelInvoke("QuickDeactivateMoon");
		moon.SetActive(false);
	}

	public void ResetEclipse() {
		QuickDeactivateMoon();
		if (tint != null) {
			tint.ResetEclipse();
		}
	}
}
