/*
 * Stores a scene name and shows it on its label.
 */
using UnityEngine;

public class SceneSelectButton : MonoBehaviour {
	
	public UILabel sceneLabel;

	private string scene;

	public void SetScene(string _scene){
		scene = _scene;
		sceneLabel.text = scene;
	}

	public void LaunchScene(){

	}
}
