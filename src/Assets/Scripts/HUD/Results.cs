/*
 * Game-over screen used by HUD. Setup fills the title, coins, score and a goal entry. In a
 * minigame it adds the skip purchase; it also picks a taunt, requests PlayhavenSDK game-over
 * content and shows the song panel when music is on. Store records whether it was opened mid-game
 * and whether to place a checkpoint; CloseStores uses both to resume time and call
 * HUD.RetryCheckpoint. The other buttons call GoatGameController, IAPController or HUD.
 */
using UnityEngine;

public class Results : MonoBehaviour {

	public GameObject results3DCamera;
	public GameObject sceneCamera;
	public UILabel scoreValue;
	public GameObject goalPrefab;
	public GameObject goalContainer;
	public GameObject checkpointPanel;
	public GameObject checkpointButton;
	public GameObject continueButton;
	public GameObject restartButton;
	public UILabel skipCost;
	public UILabel challengeTitle;
	public UILabel coinsLabel;
	public UILabel totalCoinsLabel;
	public GameObject IAPPanel;
	public GameObject UpgradeMenu;
	public GameObject StoreMenu;
	public UILabel cluckTaunt;
	public int tauntCount;
	/// <summary>
	/// Store sets these two flags and CloseStores reads them.
	/// </summary>
	bool inGameStore;
	bool placeCheckpoint;
	public GameObject MusicItem;
	public UILabel SongLabel;
	Song currentSong;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Setup()
	{
		SDKS.TrackEvent("Display_Game Over");
		challengeTitle.text = Localization.Get(CampaignManager.GetInstance().CurrentGoal.Name);
		coinsLabel.text = GoatGameController.GetInstance().CollectedCoins.ToString();
		totalCoinsLabel.text = PlayerData.SoftCurrency.ToString();
		scoreValue.text = GoatGameController.GetInstance().GetScore().ToString();
		currentSong = null;
		// A goal entry is added only when the container is empty, so later Setup calls reuse the
		// first one.
		if(goalContainer.transform.childCount == 0)
			NGUITools.AddChild(goalContainer, goalPrefab).GetComponent<GoalResults>().SetupGoal(CampaignManager.GetInstance().CurrentGoal, false);
		if(GoatGameController.GetInstance().IsMinigame)
		{
			SDKS.TrackEvent("Display_Skip");
			continueButton.SetActive(true);
			skipCost.text = GameObject.FindGameObjectWithTag(Tags.SDKS).GetComponent<IAPController>()
				.GetMarketPrice(OurStoreAssets.SKIP_ID);
			checkpointPanel.SetActive(false);
			// In a tutorial minigame, the continue button's first child label reads "Retry".
			if(CampaignManager.GetInstance().CurrentGoal.IsTutorial)
			{
				continueButton.transform.GetChild(0).GetComponent<UILabel>().text = "Retry";
			}
			if(CampaignManager.GetInstance().CurrentGoal.HasMinigameSong())
			{
				currentSong = CampaignManager.GetInstance().GetSong(CampaignManager.GetInstance().CurrentGoal.MinigameSongID);
			}
			
			
		}else
		{
			continueButton.SetActive(false);
			if(CampaignManager.GetInstance().CurrentGoal.HasSong())
			{
				currentSong = CampaignManager.GetInstance().GetSong(CampaignManager.GetInstance().CurrentGoal.GameSongID);
			}
		}
		// The integer Random.Range excludes its maximum, so a tauntCount of 5 picks keys
		// CLUCK_TAUNT_0 to CLUCK_TAUNT_4.
		int idx = Random.Range(0, tauntCount);
		cluckTaunt.text = Localization.Get("CLUCK_TAUNT_" + idx);
		//display playhaven
		PlayhavenSDK.DisplayContent(PlayhavenSDK.game_over);
		if(currentSong != null && PlayerData.MusicOn())
		{
			MusicItem.SetActive(true);
			// A song without a buy link uses the coming-soon string. Both strings receive the song
			// name and artist as format arguments.
			if(string.IsNullOrEmpty(currentSong.BuyLink))
			{
				SongLabel.text = string.Format((Localization.Get("SONG_TEXT_COMINGSOON")), currentSong.SongName, currentSong.ArtistName); 
			}else{
				SongLabel.text = string.Format((Localization.Get("SONG_TEXT")), currentSong.SongName, currentSong.ArtistName); 
			}
		}else{
			MusicItem.SetActive(false);
		}
	}

	public void Menu () {
		SDKS.TrackEvent ("Clicked_Main Menu Game Over");
		Loading.nextScene = "SceneSelect";
		Loading.ToMenu = true;
		Application.LoadLevel("Loading");
	}
	
	public void Upgrades()
	{
		IAPPanel.SetActive(true);
		UpgradeMenu.SetActive(true);
		StoreMenu.SetActive(false);
		SDKS.TrackEvent ("Clicked_Upgrades Game Over");
	}
	public void StoreButton()
	{
		SDKS.TrackEvent ("Clicked_MoreRecordsGameOver");
		Store();
	}
	public void Store(bool inGame = false, bool _placeCheckpoint = false)
	{
		
			
			inGameStore = inGame;
			placeCheckpoint = _placeCheckpoint;
			IAPPanel.SetActive(true);
			UpgradeMenu.SetActive(false);
			StoreMenu.SetActive(true);
		
	}
	public void CloseStores()
	{
		
		IAPPanel.SetActive(false);
		// Time resumes when the store was opened from gameplay or the results screen is inactive.
		// From the visible results screen, time is left as it is.
		if(inGameStore || !gameObject.activeInHierarchy)
		{
			Time.timeScale = 1;
			if(placeCheckpoint)
			{
				var hud = GameObject.FindGameObjectWithTag(Tags.HUD);
				hud.GetComponent<HUD>().RetryCheckpoint();
			}
		}
	}
	public void RestartChallenge()
	{
		results3DCamera.SetActive(false);
		GoatGameController.GetInstance().RestartChallenge();

		GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayFlagRestart();
	}
	
	public void LastCheckpoint () {
		SDKS.TrackEvent ("Clicked_Restart");
		results3DCamera.SetActive(false);

		GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayFlagRestart();
		GoatGameController.GetInstance().RestartFromCheckpoint();
	}
	public void Continue()
	{
		GameObject.FindGameObjectWithTag(Tags.SDKS).GetComponent<IAPController>()
				.PurchaseIAP(OurStoreAssets.SKIP_ID);
	}

	public void CloseContinue()
	{
		continueButton.SetActive(false);
		checkpointPanel.SetActive(true);
	}
	/// <summary>
	/// Hides results, resumes time and hands off to HUD.MinigameCompleted for the banner and any
	/// post-minigame cutscene.
	/// </summary>
	public void SkipSuccessful()
	{
		SDKS.TrackEvent("PurchaseComplete_Skip" + CampaignManager.GetInstance().GetLevelString());
		results3DCamera.SetActive(false);
		gameObject.SetActive(false);
		Time.timeScale = 1;
		var hud = GameObject.FindGameObjectWithTag(Tags.HUD);
		hud.GetComponent<HUD>().MinigameCompleted();
	}
	public void BuySong()
	{
		GoatGameController.GetInstance().ShowSongPurchase(currentSong);
		if(currentSong != null && !string.IsNullOrEmpty(currentSong.ArtistName))
			SDKS.TrackEvent("clicked_" + currentSong.ArtistName + "_gameover");
	}
}
