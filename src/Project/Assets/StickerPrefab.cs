/*
 * Shows a sticker's name on its label and enables its button.
 */
using UnityEngine;

public class StickerPrefab : MonoBehaviour {

	public UILabel nameLabel;

	public void Setup (string name) {
		nameLabel.text = name;
		GetComponent<UIButton>().isEnabled = true;
	}
}
