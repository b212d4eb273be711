/*
 * Shows the sticker collection. Populate matches owned stickers to preset GameObjects by name, and
 * the Show handlers open a localized description panel.
 */
using UnityEngine;

public class StickerWindow : MonoBehaviour {
	public UIGrid stickerContainer;
	public GameObject stickerPrefab;
	public GameObject[] stickers;
	public GameObject description;
	public UILabel descriptionLabel;
	

	// Use this for initialization
	void Start () {
	}
	
	public void Populate()
	{
		foreach(Sticker s in PlayerData.ownedStickers){
			// A sticker lights up only when a preset GameObject's name equals its ID; owned
			// stickers with no match are skipped.
			foreach (GameObject go in stickers) {
				if(go.name == s.ID){
					go.GetComponent<UI2DSprite>().color = Color.white;
					go.GetComponent<StickerPrefab>().Setup(s.Name);
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void ShowElroy()
	{
				ShowDescription("ELWOOD_STICKER_DESC");
	}

	public void ShowMilton(){
				ShowDescription("GOAT_STICKER_DESC_1");
	}

	public void ShowRex(){
				ShowDescription("GOAT_STICKER_DESC_2");
	}

	public void ShowWilma(){
		ShowDescription("GOAT_STICKER_DESC_3");
	}

	public void ShowCluck()
	{
		ShowDescription("CLUCK_STICKER_DESC");
	}

	/// <summary>
	/// Takes a localization key, not display text.
	/// </summary>
	public void ShowDescription(string text){
		descriptionLabel.text = Localization.Get(text);
		description.SetActive(true);
	}
	
	public void CloseDescription(){
		description.SetActive(false);
	}
}
