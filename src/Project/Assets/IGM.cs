using UnityEngine;

public class IGM : MonoBehaviour {

	public string[] buttonName;
	public GameObject ButtonPrefab;
	
	// Use this for initialization
	void Start () {
		GetComponent<UIGrid>().Reposition();

		foreach(string label in buttonName){
			GameObject go = NGUITools.AddChild(gameObject,ButtonPrefab);
			go.GetComponentInChildren<UILabel>().text = label;
		}//END FOR

		// Reposition again after the buttons are added, so the grid also lays out the new
		// children.
		GetComponent<UIGrid>().Reposition();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
