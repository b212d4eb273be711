/*
 * Starts loading the scene named in the static nextScene in the background.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	public static string nextScene;
	public static bool ToMenu;

	void Start () {
		Application.LoadLevelAsync(nextScene);
	}
}
