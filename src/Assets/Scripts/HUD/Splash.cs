/*
 * Startup splash. It forces landscape when the device model matches kindleModels and loads
 * localisation strings. Two seconds later it loads player data, then starts the tutorial challenge
 * if the TUTORIAL pref is missing or 0, or else loads SceneSelect.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	public TextAsset strings;
	public string LoadingScene = "Loading";
	string[] kindleModels = { 
		"amazon",
		"KFSAWI",
		"KFSAWA",
		"KFASWI",
		"KFARWI",
		"KFAPWA",
		"KFAPWI",
		"KFTHWA",
		"KFTHWI",
		"KFSOWI",
		"KFJWA",
		"KFJWI",
		"KFTT",
		"KFOT",
		"Kindle Fire"
	};
	// Use this for initialization
	void Start () {
		
		if(IsKindle()){
			Screen.orientation = ScreenOrientation.Landscape;
		}
		Localization.LoadCSV(strings);
		Invoke("SplashFinished", 2);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SplashFinished()
	{
		PlayerData.Load();
		
		if(Application.isEditor)
		{
			// In the editor, saved data is reset right after loading.
			PlayerData.Reset();
		}
		
		if(!PlayerPrefs.HasKey("TUTORIAL") || PlayerPrefs.GetInt("TUTORIAL") == 0)
		{
			CampaignManager.GetInstance().SetTutorialGoal();
			GoatGameController.GetInstance().StartChallenge();
		}else
		{
			Application.LoadLevelAsync("SceneSelect");
		}
	}
	
	private bool IsKindle(){
		foreach(var choice in this.kindleModels){
			// Case-insensitive substring match, so an entry matches anywhere inside the reported
			// model string.
			if(SystemInfo.deviceModel.ToLower().Contains(choice.ToLower())){
				Debug.Log("@@@@@@@@@KINDLE@@@@@@@@@@@@@@@@@@@");
				return true;
			}
		}
		return false;
	}
}
