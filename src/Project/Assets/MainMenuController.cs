/*
 * Runs the main menu scene. Button handlers show and hide panel GameObjects and record the open
 * panel in the static gameState, and Update polls shared static flags every frame. Start hooks up
 * the shared confirm popup, loads or creates the save file, and shows launch content once per
 * process. Other scripts can set the static refresh flag to make Update re-sync the IAP sub-menus
 * with PopUp.isPopUp. On Android, Escape closes open panels in a fixed priority order and quits
 * when none are open.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour 
{
	public enum GameState {MM, IAP_Item, IAP_Currency, Help, LevelSelect, Option}
	
	// -- Generic Menus --
	public GameObject optionMenu;
	
	// -- IAP --
	public GameObject iapMenu;
	
	// -- Help --
	public GameObject helpMenu;

	// -- Level Select --
	public GameObject levelMenu;
	
	// -- IAP Item (power ups) --
	public GameObject IAP_ItemMenu;
	
	// -- IAP Currency --
	public GameObject IAP_CurrencyMenu;
	
	// -- PopUp --
	public GameObject confirmPopUp;
	
	// -- Shop --
	public StickerWindow stickerWindow;
	
	// -- Music --
	public GameObject musicWindow;

	// -- Scroll View --
	public UIScrollView itemsSV;
	public UIScrollView currencySV;
	
	// -- Localized Strings --
	public TextAsset strings;
	
	// -- Static Data --
	public static GameState gameState;
	/// <summary>
	/// Set by other code to ask for one IAP sub-menu re-sync in Update, which then clears it.
	/// </summary>
	public static bool refresh;
	/// <summary>
	/// Static, so the loaded save survives scene reloads; Start only creates it while it is still
	/// null.
	/// </summary>
	public static saveData gameData;

	// -- Store Views --
	public UILabel currencyLabel;

	public GameObject aboutMenu;

	public GameObject IAPPopUp;
	public UILabel IAPPopUpText;
	public GameObject IAPLoading;

	/// <summary>
	/// Input.GetKey stays true on every frame the key is held, so this flag blocks repeats until
	/// ClearBackHandled resets it.
	/// </summary>
	private bool backHandled;
	
	/// <summary>
	/// Static, so after the first Start it stays false for the rest of the process, even when the
	/// scene reloads.
	/// </summary>
	private static bool firstLaunch=true;
	
	void Awake(){
		// Localization and player data are loaded here only when running in the editor.
		if(Application.isEditor){
			Localization.LoadCSV(strings);
			PlayerData.Load();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		refresh = false;
		PopUp.popUp = confirmPopUp;
		iapMenu.SetActive(false);
		gameState = GameState.MM;
		
		if (gameData == null)
			gameData = new saveData(Application.persistentDataPath + "/Goat_Player_1.gd");

		// When load reports failure, the current data is saved instead.
		if (!gameData.load())
			gameData.save();

		if(firstLaunch){
			PlayhavenSDK.DisplayContent(PlayhavenSDK.app_launch);
			firstLaunch = false;
		}
	}
	
	void Update () {

		// Refesh IAP Menus
		if(refresh == true)
		{
			// While a popup is open, the IAP sub-menu for the current state is hidden, and it is
			// shown again when refresh is set with no popup; other states are left alone.
			if(PopUp.isPopUp == true)
			{
				if(gameState == GameState.IAP_Item)
					IAP_ItemMenu.SetActive(false);
				else if(gameState == GameState.IAP_Currency)
					IAP_CurrencyMenu.SetActive(false);
			}//END IF 
			else
			{
				if(gameState == GameState.IAP_Item)
					IAP_ItemMenu.SetActive(true);
				else if(gameState == GameState.IAP_Currency)
					IAP_CurrencyMenu.SetActive(true);
			}//END ELSE
			refresh = false;
		}//END IF

		// Rewritten every frame, so currency changes appear without needing the refresh flag.
		currencyLabel.text = PlayerData.SoftCurrency.ToString();
		
		// Back Button work around
		if(Application.platform == RuntimePlatform.Android){
	        if(Input.GetKey(KeyCode.Escape) && !backHandled){
				// Each press closes only the first open panel in this order; if none is open, the
				// app quits.
				if(iapMenu.activeInHierarchy)
					iapClose();
				else if(musicWindow.activeInHierarchy)
					HideMusic();
				else if(aboutMenu.activeInHierarchy)
					HideAbout();
				else if(optionMenu.activeInHierarchy)
					optionClose();
				else if(levelMenu.activeInHierarchy)
					playClose();
				else if(stickerWindow.gameObject.activeInHierarchy)
					HideStickers();
				else
	            	Application.Quit();
	            
				backHandled = true;
				// Invoke names the method as a string, so renaming ClearBackHandled would stop the
				// back key from re-arming after 0.35 seconds.
				Invoke("ClearBackHandled",.35f);
			}//END IF
		}//END IF
	}//END UPDATE
	
	public void ClearBackHandled(){
		backHandled = false;
	}
	
	// -- Option Menu Button Press -- //
	
	public void optionClick()
	{
	    optionMenu.SetActive(true);	
		gameState = GameState.Option;
	}//END FUNCTION - optionClick
    
    public void optionClose()
  	{
	    optionMenu.SetActive(false);
		gameState = GameState.MM;
  	}//END FUNCTION - optionClose
	
	// -- IAP Button Press -- //
	
	public void iapClick()
	{
	    iapMenu.SetActive(true);
		// Opens the store on the currency sub-menu and scrolls its list back to the start.
		IAP_CurrencyMenu.SetActive(true);
		IAP_ItemMenu.SetActive(false);
		currencySV.ResetPosition();
		gameState = GameState.IAP_Currency;
		
		SDKS.TrackEvent("Display_Upgrades Main Menu");
	}//END FUNCTION - iapClick
	
	public void currencyClick()
	{
	    iapMenu.SetActive(true);
		IAP_CurrencyMenu.SetActive(false);
		// Opens the store on the item sub-menu instead, with its list reset.
		IAP_ItemMenu.SetActive(true);
		itemsSV.ResetPosition();
		gameState = GameState.IAP_Item;
		
		SDKS.TrackEvent("Clicked_Gold Record");
	}//END FUNCTION - currencyClick
  
  	public void iapClose()
  	{
		// Ignored while a popup is open, so the store can't close underneath it.
		if(PopUp.isPopUp == false)
		{
	    			iapMenu.SetActive(false);
			gameState = GameState.MM;
			
			PlayhavenSDK.DisplayContent(PlayhavenSDK.store_close);
		}//END IF
  	}//END FUNCTION - iapClose

	// -- Help Button Presss -- //
	
	public void helpClick()
  	{
	    helpMenu.SetActive(true);
  	}//END FUNCTION - helpClick
  
  	public void helpClose()
  	{
	    helpMenu.SetActive(false);
		gameState = GameState.MM;
  	}// END FUNCTION - helpClosePress

	// -- Level Select Button Press -- //
	
	public void playClick()
  	{
	    levelMenu.SetActive(true);
		gameState = GameState.LevelSelect;
  	}//END FUNCTION - playClick
  
  	public void playClose()
 	{
	    levelMenu.SetActive(false);
		gameState = GameState.MM;
	}//END FUNCTION - playClosePress

	public void ResetClick() {
		PlayerData.Reset();
	}

	public void CheatClick() {
		PlayerData.Cheat();
	}

	//------------------------------
	// -- IAP OPENING ALL THE MENUS
	
	public void IAP_OpenItemMenu()
  	{
		IAP_ItemMenu.SetActive(true);
		IAP_CurrencyMenu.SetActive(false);
		itemsSV.ResetPosition();
		gameState = GameState.IAP_Item;
		SDKS.TrackEvent("Display_More Records");
  	}//END FUNCTION - IAPitem
	
	public void IAP_OpenCurrencyMenu()
	{
		IAP_ItemMenu.SetActive(false);
		IAP_CurrencyMenu.SetActive(true);
		currencySV.ResetPosition();
		gameState = GameState.IAP_Currency;
  	}//END FUNCTION - IAPCurrency
	//______----------------_____

	public void ShowStickers(){
		stickerWindow.gameObject.SetActive(true);
		// Populate runs on every show, so stickers gained since the last visit are coloured in.
		stickerWindow.Populate();

		SDKS.TrackEvent("Display_Band");
	}

	public void HideStickers(){
		stickerWindow.gameObject.SetActive(false);
	}

	public void ShowIAPLoading(){
		IAPLoading.SetActive(true);
	}

	public void HideIAPLoading(){
		IAPLoading.SetActive(false);
	}

	public void ShowIAPPoup(string text){
		IAPPopUp.SetActive(true);
		IAPPopUpText.text = text;
	}

	public void HideIAPPopup(){
		IAPPopUp.SetActive(false);
	}

	public void ShowAbout(){
		aboutMenu.SetActive(true);
	}

	public void HideAbout(){
		aboutMenu.SetActive(false);
	}

	public void ShowMusic(){
		musicWindow.SetActive(true);
	}

	public void HideMusic(){
		musicWindow.SetActive(false);
	}

	public void VisitBelvefen(){
		Application.OpenURL("http://studio.example");
	}

	public void ShowMoreGames(){
		PlayhavenSDK.DisplayContent(PlayhavenSDK.more_games);
	}
	
}//END CLASS #
