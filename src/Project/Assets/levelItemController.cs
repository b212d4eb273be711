/*
 * Fills in one environment entry of the scene list and acts on it later. setInformation sets the
 * labels, lock state, progress markers and which extra buttons show, and keeps the environment ID.
 * RemoveCheckpoint and LaunchScene then use that ID, and LaunchScene shows the loading overlay
 * before GoToLoading starts the challenge.
 */
using UnityEngine;

public class levelItemController : MonoBehaviour {
	
	public UILabel lblName;
	public UILabel lblDesc;
	public UILabel lblPrice;
	public UISprite sprCurrency;
	public UISprite sprAvatar;
	public UISprite sprItemBG;
	public UIButton button;

	public GameObject[] gigs;
	public GameObject lockIcon;

	public GameObject checkpointButton;
	public Transform centerPoint;
	public GameObject freePlayButton;

	public float radius;

	private int envID;
	
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void setInformation(string name, string desc, string avatar,int _envID, bool locked, int currentChallenge, int totalChallenges, bool complete)
	{
		lblName.text = name;
		lblDesc.text = desc;
		sprAvatar.spriteName = avatar;
		envID = _envID;

		if(locked){
			lockIcon.SetActive(true);
			sprAvatar.color = new Color(0.21f, 0.21f, 0.21f, 0.86f);
			button.isEnabled = false;
			for(int i = 0; i < gigs.Length; i++){
				gigs[i].SetActive(false);
			}
		}else{
			lockIcon.SetActive(false);

			// Example: 5 markers, 3 challenges, current 1, not complete gives gray, white, black,
			// then two hidden. When complete, the first 3 are all gray.
			for(int i = 0; i < gigs.Length; i++){
				gigs[i].SetActive(true);
				if(i < totalChallenges){
					if(i < currentChallenge || complete){
						gigs[i].GetComponent<UITexture>().color = Color.gray;
					}else if(i == currentChallenge){
						gigs[i].GetComponent<UITexture>().color = Color.white;
					}else{
						gigs[i].GetComponent<UITexture>().color = Color.black;
					}
				}else{
					gigs[i].SetActive(false);
				}
			}
		}

		// Runs for locked entries too. The button shows only when a saved checkpoint exists and it
		// is not the first one.
		if(CampaignManager.GetInstance().GetEnvironmentByID(envID).hasCheckpoint && !CampaignManager.GetInstance().GetEnvironmentByID(envID).GetCheckpoint().firstCheckpoint){
			checkpointButton.SetActive(true);
		}else{
			checkpointButton.SetActive(false);
		}

		// Free play shows and is enabled only when the environment has an infinite goal and that
		// goal is the current one.
		if(CampaignManager.GetInstance().GetEnvironmentByID(envID).HasInfiniteGoal()){
			freePlayButton.SetActive(true);
			if(CampaignManager.GetInstance().GetEnvironmentByID(envID).CurrentGoal.IsInfinite){
				freePlayButton.SetActive(true);
				freePlayButton.GetComponent<UIButton>().isEnabled = true;
			}else{
				freePlayButton.SetActive(false);
			}
		}else{
			freePlayButton.SetActive(false);
		}
	}

	public void RemoveCheckpoint(){
		CampaignManager.GetInstance().GetEnvironmentByID(envID).ClearCheckpoint();
		// Saving right after clearing keeps the removal after a restart.
		PlayerData.Save();
		checkpointButton.SetActive(false);
	}

	public void LaunchScene(){
		GameObject.FindGameObjectWithTag(Tags.MainMenuController).GetComponent<MainMenuController>().ShowIAPLoading();
		// Invoke finds the method by its name string, so renaming GoToLoading stops this call
		// without a compile error.
		Invoke("GoToLoading", .5f);
	}

	public void GoToLoading(){
		GoatGameController.GetInstance().StartChallenge(envID, false);
	}
}//END SCRIPT
