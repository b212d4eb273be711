/*
 * Fills one goal row in a results view, showing the goal's localized name and its environment's
 * name.
 */
using UnityEngine;

public class GoalResults : MonoBehaviour {
	public UILabel objective;
	public UILabel objectiveDesc;
	public UITexture prize;
	public UILabel prizeAmount;
	public Texture coinTexture;
	public Texture questionTexture;

	public GameObject completedCheck;

	public void SetupGoal(Goal goal, bool completed){
		objective.text = Localization.Get(goal.Name);
		// Completion only changes the check mark; both branches hide the prize image and clear its
		// amount.
		if(completed){
			completedCheck.SetActive(true);
			objectiveDesc.text = goal.environment.Name;
			prize.gameObject.SetActive(false);
			prizeAmount.text = string.Empty;
		}
		else{
			prize.gameObject.SetActive(false);
			prizeAmount.text = string.Empty;
			completedCheck.SetActive(false);
			objectiveDesc.text = goal.environment.Name;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
