/*
 * Drives one shared yes/no confirmation panel through static state. setPopUp activates the panel
 * held in the static popUp field, sets its title from a localization key chosen by type, and
 * records the type. The Yes and No handlers, run on a component instance, read that stored type to
 * pick an action, hide the panel, clear isPopUp and set MainMenuController.refresh. popUp must be
 * assigned before setPopUp runs, as IGM_Controller.Start does.
 */
using UnityEngine;

public class PopUp : MonoBehaviour {
	
	public enum popUpType {IAP_item, IAP_currency, InsufficientFunds, QuitGame}
	public MainMenuController mainMenuController;
	public Results results;

	public static GameObject popUp;
	public static string title;
	public static popUpType type;
	public static bool isPopUp;
	public static bool shouldIAPRefresh;

	public static int item;
	
	public static UILabel lblTitle = null;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	//OPEN POP UPS
	public static void setPopUp(popUpType ptype)
	{
		popUp.SetActive(true);
		// Takes the first UILabel found under the panel, so the title label must come before any
		// other label in the hierarchy.
		lblTitle = popUp.GetComponentInChildren<UILabel> ();
		if (ptype == popUpType.IAP_currency) {
			lblTitle.text = Localization.Get("IAP_POPUP");
		} else if (ptype == popUpType.QuitGame) {
			lblTitle.text = Localization.Get("QUIT_POPUP");
		} else if (ptype == popUpType.InsufficientFunds) {
			lblTitle.text = Localization.Get("INSUFFICIENT_RECORDS");
		}
		
		type = ptype;
		isPopUp = true;
	}

	/// <summary>
	/// Unlike the one-argument overload, this stores itemID for the two purchase types and sets the
	/// refresh flag. It has no InsufficientFunds branch, so that type keeps whatever title text the
	/// label already had.
	/// </summary>
	public static void setPopUp(popUpType ptype, int itemID)
	{
		popUp.SetActive(true);
		lblTitle = popUp.GetComponentInChildren<UILabel> ();
		if (ptype == popUpType.IAP_currency) {
			item = itemID;
			lblTitle.text = Localization.Get("IAP_POPUP");
		} else if (ptype == popUpType.IAP_item) {
			item = itemID;
			lblTitle.text = Localization.Get("IAP_POPUP_ITEM");
		} else if (ptype == popUpType.QuitGame) {
			
			lblTitle.text = Localization.Get("QUIT_POPUP");
		}
		
		type = ptype;
		isPopUp = true;
		MainMenuController.refresh = true;
		Debug.Log ("Open Pop Up Item" + item);
	}
	
	public void yesButtonPress()
	{
		if (type == popUpType.IAP_currency) {
			popUp.SetActive(false);
			shouldIAPRefresh = true;

		}
		else if (type == popUpType.IAP_item) {
			// The integer stored by the two-argument setPopUp is cast straight to the enum, so
			// item IDs must match the enum's integer values.
			Powerup.PowerupType powerupToIncrement = (Powerup.PowerupType)item;
			PlayerData.IncrementPowerupLevel(powerupToIncrement);
			Debug.Log ("Increase Item" + item);
			popUp.SetActive(false);
			shouldIAPRefresh = true;
		}
		else if (type == popUpType.QuitGame) {
			popUp.SetActive(false);
		} else if (type == popUpType.InsufficientFunds){
			// With a main menu controller assigned, it opens the item menu; otherwise it opens the
			// results screen's store.
			if(mainMenuController != null){
				mainMenuController.IAP_OpenItemMenu();
			}else{
				results.Store(false, false);
			}
			popUp.SetActive(false);
		}

		isPopUp = false;
		MainMenuController.refresh = true;
	}
	
	public void noButtonPress()
	{
		if(type == popUpType.IAP_currency)
			popUp.SetActive(false);
		else if(type == popUpType.IAP_item)
			popUp.SetActive(false);
		else if (type == popUpType.QuitGame) {
			popUp.SetActive(false);
		}else if(type == popUpType.InsufficientFunds){
			popUp.SetActive(false);
		}
		
		isPopUp = false;
		MainMenuController.refresh = true;
	}
	
}
