/*
 * Copies the music, effects and input-mode settings onto toggles at Start, and each handler flips
 * the matching PlayerData setting.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour {
	public UIToggle fxToggle;
	public UIToggle musicToggle;
	public UIToggle swipeToggle;
	public UILabel swipeLabel;
	

	// Use this for initialization
	void Start () {
		// These toggles are checked when music or effects are off, so a checked toggle means
		// muted.
		if(!PlayerData.MusicOn()){
			musicToggle.value = true;
		}else{
			musicToggle.value = false;
		}

		if(!PlayerData.SFXOn()){
			fxToggle.value = true;
		}else{
			fxToggle.value = false;
		}

		// Here the toggle is checked in tap mode, and the label names the current mode.
		if(!PlayerData.SwipeOn()){
			swipeToggle.value = true;
			swipeLabel.text= Localization.Get("TAP_MODE");
		}else{
			swipeToggle.value = false;
			swipeLabel.text= Localization.Get("SWIPE_MODE");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnMusicToggle(){
		PlayerData.ToggleMusic();
	}

	public void OnFXToggle(){
		PlayerData.ToggleSFX();
	}

	public void OnSwipeToggle(){
		PlayerData.ToggleSwipe();
		if(PlayerData.SwipeOn()){
			swipeLabel.text= Localization.Get("SWIPE_MODE");
		}else{
			swipeLabel.text= Localization.Get("TAP_MODE");
		}
	}
}
