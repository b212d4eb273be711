using UnityEngine;

public class IGM_Controller : MonoBehaviour {
	// Container for the IGM Display
	public GameObject IGM;
  	public GameObject helpMenu;
	
	// Track if game is paused
	public static bool isPause;
	public GameObject confirmPopUp;

	public UIToggle fxToggle;
	public UIToggle musicToggle;
	public UIToggle swipeToggle;
	public UILabel swipeLabel;

	// Initialization
	void Start () {
		PopUp.popUp = confirmPopUp;
		isPause = false;
		IGM.SetActive(false);
		helpMenu.SetActive(false);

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

		if(PlayerData.SwipeOn()){
			swipeToggle.value = true;
			swipeLabel.text= Localization.Get("SWIPE_MODE");
		}else{
			swipeToggle.value = false;
			swipeLabel.text= Localization.Get("TAP_MODE");
		}
	}

	void Update () {

	}
	
	// Pause, opens the IGM Menu
	public void pauseGame()
	{
    	// If the game isnt already paused, then pause the game
  		if(!isPause){
      		// Scale time to 0
      		tempTimeScale = Time.timeScale;
      		Time.timeScale = 0;

      		// flag as paused and display the IGM_controller
      		isPause = true;
      		IGM.SetActive(true);   
   		}else{
      		// Hide the IGM display
      		IGM.SetActive(false);

      		//reset the time scale;
      		Time.timeScale = tempTimeScale;
      		isPause = false;
   		}//END IF ELSE
	}//END PAUSE
  
  	// MUSIC OPTIONS
  	public void clickOnMusicButton()
  	{
      		PlayerData.ToggleMusic();
  	}//END

  	// SFX OPTIONS
  	public void clickOnSFXButton()
  	{
    		PlayerData.ToggleSFX();
  	}//END

	// Toggle Swipe mode
	public void clickOnSwipeButton()
	{
		PlayerData.ToggleSwipe();
		if(PlayerData.SwipeOn()){
			swipeLabel.text= Localization.Get("SWIPE_MODE");
		}else{
			swipeLabel.text= Localization.Get("TAP_MODE");
		}
	}

  	// HELP MENU
  	public void openHelpMenu()
  	{
      		IGM.SetActive(false);
      		helpMenu.SetActive(true);
  	}//END

  	public void closeHelpMenu()
  	{
    		IGM.SetActive(true);
    		helpMenu.SetActive(false);
  	}//END

	
	// BACK TO MAIN MENU
	public void backToMainMenu(){
		Time.timeScale = tempTimeScale;
		EveryplaySDK.StopRecording ();
		Loading.nextScene = "SceneSelect";
		Loading.ToMenu = true;
		Application.LoadLevel("Loading");
	}//END
	
	// RESTART
	public void Restart(){
		GoatGameController.GetInstance().RestartChallenge();
		IGM.SetActive(false);
		isPause = false;
		GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayFlagRestart();
	}//END
	
	
	private float tempTimeScale;
}//END CLASS
