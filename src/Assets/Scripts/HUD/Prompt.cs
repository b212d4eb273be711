/*
 * Shows a titled message that slides in, then reverses out after duration seconds, with each call
 * restarting that timer.
 */
using UnityEngine;

public class Prompt : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel textLabel;
	
	public TweenPosition tutorialBox;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Show(string title, string text, float duration = 4)
	{
		CancelInvoke("Hide");
		// Skips re-animating when the box is already active and resting at its end position.
		if(!gameObject.activeSelf || tutorialBox.gameObject.transform.localPosition != tutorialBox.to)
		{
			gameObject.SetActive(true);
			tutorialBox.gameObject.transform.localPosition = tutorialBox.from;
			tutorialBox.PlayForward();
		}
		titleLabel.text = title;
		textLabel.text = text;
		Invoke ("Hide", duration);
	}
	public void Hide()
	{
		tutorialBox.PlayReverse();
	}
}
