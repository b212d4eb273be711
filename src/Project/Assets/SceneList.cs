using UnityEngine;

public class SceneList : MonoBehaviour {
	public level[] levelsPrice;
	public GameObject sceneButtonPrefab;

	// Use this for initialization
	void Start () {
		GetComponent<UIGrid>().Reposition();

		foreach(Environment e in CampaignManager.GetInstance().Environments){
			GameObject go = NGUITools.AddChild(gameObject, sceneButtonPrefab);
			string icon = e.IconName;
			bool locked = true;
			string desc = "LOCKED";
			//get number of challenges
			int total = e.NumberOfMissionGoals();
			//get current challenge
			int currentChallenge = e.IndexOfCurrentGoal();
			//check if locked or check if current challenge
			if(PlayerData.EnvironmentUnlocked(e.ID)){
				locked = false;
				if(!e.IsComplete){
					desc = Localization.Get(e.CurrentGoal.Name);
				}else{
					desc = "Complete!";
				}
			}
			//give it stuff
			go.GetComponent<levelItemController>().setInformation(e.Name, desc, icon, e.ID, locked, currentChallenge, total, e.IsComplete);
		}

		GetComponent<UIGrid>().Reposition();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void LaunchScene(){

	}	
}//END CLASS

[System.Serializable]
public class level
{
	public string name;
	public string price;
	public string avatar;
	public string desc;
	public string sceneName;
}//END CLASS
