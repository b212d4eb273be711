/*
 * Drives the in-game heads-up display. Start decides whether a pre-game or pre-minigame cutscene
 * plays while the Game object stays hidden, or whether the game should be revealed on a later
 * Update; it then picks the tutorial, minigame or regular panel. Update reads GoatGameController
 * every frame to refresh the score, currency and minigame meter. In the regular game it also
 * schedules CheckModule to show or hide the checkpoint buttons. The public methods are button and
 * callback targets: they spend soft currency on checkpoints and minigame restarts, open results or
 * the store, and run the cutscene, tutorial and recording flows.
 */
using UnityEngine;


public class HUD : MonoBehaviour {
	/// <summary>
	/// The Game obejct. used to hide the game while a cutscene is playing.
	/// </summary>
	public GameObject Game;
	public UILabel swipeText;
	public GameObject controls;
	public GameObject regularPanel;
	public GameObject checkPointButton;
	public GameObject undoCheckPointButton;
	public UILabel regularScore;
	public UILabel checkpointCost;
	public UILabel softCurrencyLabel;
	public UILabel hardCurrencyLabel;
	public GameObject miniPanel;
	public UILabel miniScore;
	public UILabel miniScoreTarget;
	public GameObject resetMiniButton;
	public UILabel resetMiniCost;
	public UILabel resetMiniCost2;
	public Results resultsMenu;
	public PopUp popUp;
	public Cutscene cutscene;
	public Prompt tutorialPrompt;
	public GameObject tutorialControls;
	public ChallengeCompletedUI challengeCompleted;
	public IGM_Controller igmController;
	public UIProgressBar miniProgressBar;
	public GameObject tutorialOverPrompt;
	public GameObject tutorialDeathPrompt;
	public GameObject overlay;
	public UITexture miniFill;
	public Color MiniGameBadColor;
	public Color MiniGameGoodColor;
	public Color MiniGamePassColor;
	public GameObject recordButton;
	public GameObject stopButton;
	public GameObject watchButton;
	public GameObject uploadButton;
	public GameObject IAPPopUp;
	public UILabel IAPPopUpText;
	public GameObject IAPLoading;
	public AmpMeter ampMeter;
	/// <summary>
	/// CheckModule clears this while the goat is on the end module, so Update hides the undo button
	/// there even when two checkpoints exist.
	/// </summary>
	bool showUndoCheckpoint = true;
	/// <summary>
	/// Start and CutsceneEnded set this handoff flag. Update clears it and shows Game, but only
	/// once PlayhavenSDK is not displaying content.
	/// </summary>
	private bool needsToStartGame;
	/// <summary>
	/// Limits the venue-arrival sound to one play per run; ShowResults resets it for the next run.
	/// </summary>
	private bool playedVenueArrival;
	/// <summary>
	/// SelectGamePanel sets this only for a non-tutorial minigame. Until then TryRestartMinigame
	/// reads zero.
	/// </summary>
	private int minigameRestartCost;
	// Use this for initialization
	void Start () {
		// In the editor, localisation strings and player data are loaded here too, alongside the
		// loading that Splash does at startup.
		if(Application.isEditor)
		{
			
			Localization.LoadCSV(Resources.Load("Strings", typeof(TextAsset)) as TextAsset);
			PlayerData.Load();
		}
		var currentGoal = CampaignManager.GetInstance().CurrentGoal;
		//check pre game cutscenes for displaying
		if(!GoatGameController.GetInstance().IsMinigame && currentGoal.HasPreGameCutscene)
		{
			// A tutorial replays its cutscene every time. Other goals play it only until
			// CutsceneEnded sets the environment's watched flag.
			if(currentGoal.IsTutorial || !currentGoal.environment.WatchedCurrentCutscene)
			{
				// Game stays inactive until CutsceneEnded sets needsToStartGame and Update
				// reactivates it.
				Game.SetActive(false);
				cutscene.PlayCutscene(currentGoal.PreGameCutscene, Cutscene.CutsceneType.PreGame);
				
			}else
			{
				needsToStartGame = true;
			}
		}else if(GoatGameController.GetInstance().IsMinigame && currentGoal.HasPreMinigameCutscene)
		{
			if(currentGoal.IsTutorial || !currentGoal.environment.WatchedPreMiniCurrentCutscene)
			{
				Game.SetActive(false);
				cutscene.PlayCutscene(currentGoal.PreMinigameCutscene, Cutscene.CutsceneType.PreMinigame);
				
			}else
			{
				needsToStartGame = true;
			}
		}else
		{
			needsToStartGame = true;
		}
		// HardSet puts the counter straight onto the current balance at start; Update then calls
		// SetValue on it each frame.
		softCurrencyLabel.GetComponent<CountToValue>().HardSet(PlayerData.SoftCurrency);
		
		if(currentGoal.IsTutorial)
		{
			SDKS.TrackEvent("Tutorial");
		}
		else
		{
			// Event names use one-based numbers. Environment ID 0 with its third goal current
			// gives "A1Level3", or "A1MG3" in a minigame.
			string env = (currentGoal.environment.ID + 1).ToString();
			string goal = (currentGoal.environment.IndexOfCurrentGoal()+ 1).ToString();
			if(GoatGameController.GetInstance().IsMinigame)
			{
				SDKS.TrackEvent("A"+env +"MG"+goal);
			}
			else
			{
				SDKS.TrackEvent("A"+env +"Level"+goal);
			}
		}

		//everyplay

		if(EveryplaySDK.IsRecording())
		{
			recordButton.SetActive(false);
			stopButton.SetActive(true);
		}else if(EveryplaySDK.CanRecord())
		{
			recordButton.SetActive(true);
			stopButton.SetActive(false);
		}else
		{
			recordButton.SetActive(false);
			stopButton.SetActive(false);
		}


		SelectGamePanel();
	}
	/// <summary>
	/// Shows one control set. Tutorial takes precedence over minigame, and minigame over regular;
	/// the tutorial branch leaves minigameRestartCost untouched.
	/// </summary>
	void SelectGamePanel()
	{
		if(CampaignManager.GetInstance().CurrentGoal.IsTutorial)
		{
			tutorialControls.SetActive(true);
			regularPanel.SetActive(false);
			miniPanel.SetActive(false);
			overlay.SetActive(false);
		}else if(GoatGameController.GetInstance().IsMinigame)
		{
			miniPanel.SetActive(true);
			regularPanel.SetActive(false);
			miniScoreTarget.text = "/ " + GoatGameController.GetInstance().MiniScoreTarget;
			var env = CampaignManager.GetInstance().CurrentGoal.environment;
			// Restart cost grows with the environment: ID 2 gives 50 * 3 = 150, shown on both cost
			// labels.
			minigameRestartCost = 50 *(env.ID + 1);
			resetMiniCost.text = minigameRestartCost.ToString();
			resetMiniCost2.text = minigameRestartCost.ToString();
		}
		else
		{
			miniPanel.SetActive(false);
			regularPanel.SetActive(true);
		}
		
	}

	// Update is called once per frame
	void Update () {
		if(needsToStartGame && !PlayhavenSDK.displayingContent)
		{
			Game.SetActive(true);
			needsToStartGame = false;
		}
		//set normal game labels
		if(!GoatGameController.GetInstance().IsMinigame)
		{
			// Undo is offered only when two checkpoints exist and the goat is not on the end
			// module.
			if(GoatGameController.have2CheckPoints && showUndoCheckpoint)
			{
				undoCheckPointButton.SetActive(true);
			}else{
				undoCheckPointButton.SetActive(false);
			}
			regularScore.text = GoatGameController.GetInstance().GetScore().ToString();
			softCurrencyLabel.GetComponent<CountToValue>().SetValue(PlayerData.SoftCurrency);
			// The IsInvoking guard keeps at most one pending CheckModule, so it runs about every
			// 0.25 s instead of being queued every frame.
			if(!IsInvoking("CheckModule"))
			{
				Invoke("CheckModule", 0.25f);
			}
		}else //set minigame labels 
		{
			// Minigame labels update only while the game is active and a module controller object
			// exists.
			var module = GameObject.FindGameObjectWithTag(Tags.ModuleController);
			if(GoatGameController.GetInstance().GameActive && module != null)
			{
				// The float cast avoids integer division, so 30 of a target of 40 gives 0.75. The
				// clamp holds any overshoot at 1 for the meter.
				float t = (float)GoatGameController.GetInstance().GetMiniScore()/ GoatGameController.GetInstance().MiniScoreTarget;
				t = Mathf.Clamp(t,0,1);
				ampMeter.SetTargetPerc(t);
				miniScore.text = GoatGameController.GetInstance().GetMiniScore().ToString();
				
				softCurrencyLabel.GetComponent<CountToValue>().SetValue(PlayerData.SoftCurrency);
			}
		}



		// The Android back key pauses only during play. It is ignored while results or a cutscene
		// are showing, while Game is hidden, or when time is already stopped.
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				if(resultsMenu.gameObject.activeInHierarchy)
				{
					return;
				}
				if(cutscene.gameObject.activeInHierarchy)
				{
					return;
				}
				if(!Game.activeInHierarchy)
				{
					return;
				}
				if(Time.timeScale > 0)
				{
					igmController.pauseGame();
				}
				
				
				
			}
		}
	}

	/// <summary>
	/// Runs on a delay from Update. On the end module it plays the arrival sound once and hides the
	/// checkpoint and undo buttons. Elsewhere it recalculates the checkpoint cost with
	/// CalcCheckpointCost before displaying GetCheckpointCost.
	/// </summary>
	void CheckModule()
	{
		if(!GoatGameController.GetInstance().GameActive)
		{
			return;
		}
		var module = GameObject.FindGameObjectWithTag(Tags.ModuleController);
		if(module != null)
		{
			if(module.GetComponent<ModuleController>().IsOnEndModule())
			{
				if(!playedVenueArrival)
				{
					GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayVenueArrival();
					playedVenueArrival = true;
				}
				checkPointButton.SetActive(false);
				showUndoCheckpoint = false;
				
			}else
			{
				showUndoCheckpoint = true;
				checkPointButton.SetActive(true);
				GoatGameController.GetInstance().CalcCheckpointCost();
				checkpointCost.text = GoatGameController.GetInstance().GetCheckpointCost().ToString(); 
			}
		}
	}
	
	public void Jump()
	{
		GameObject.FindGameObjectWithTag(Tags.Player).GetComponent<GoatControls>()
				.Jump();
	}
	public void Ram()
	{
		GameObject.FindGameObjectWithTag(Tags.Player).GetComponent<GoatControls>()
				.RamRight();
	}
	/// <summary>
	/// Ignored while the goat is dead, and free in the tutorial. Otherwise the cost is spent if
	/// affordable; if not, time stops and the store opens flagged in-game with placeCheckpoint set,
	/// so Results.CloseStores calls RetryCheckpoint afterwards.
	/// </summary>
	public void SetCheckpoint()
	{
		if(GoatControls.goatState == GoatControls.GoatState.Dead)
		{
			return;
		}
		if(CampaignManager.GetInstance().CurrentGoal.IsTutorial)
		{
			GoatGameController.GetInstance().AddCheckpoint();
		}else if(PlayerData.SoftCurrency >= GoatGameController.GetInstance().GetCheckpointCost())
		{
			PlayerData.SpendSoftCurrency(GoatGameController.GetInstance().GetCheckpointCost());
			GoatGameController.GetInstance().AddCheckpoint();
			SDKS.TrackEvent("PurchaseComplete_Checkpoint");
			GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayPlaceFlag();
			SDKS.TrackEvent("PurchaseComplete_Checkpoint" + CampaignManager.GetInstance().GetLevelString());
		}else
		{
			Time.timeScale = 0;
			resultsMenu.Store(true, true);
		}
	}
	
	/// <summary>
	/// Second attempt after the store closes. It has no tutorial path and no fallback to the store,
	/// so if the balance is still short, nothing happens.
	/// </summary>
	public void RetryCheckpoint()
	{
		
			
		if(GameObject.FindGameObjectWithTag(Tags.ModuleController).GetComponent<ModuleController>().IsOnEndModule())
		{
			return;
		}
		
		if(GoatControls.goatState == GoatControls.GoatState.Dead)
		{
			return;
		}
		if(PlayerData.SoftCurrency >= GoatGameController.GetInstance().GetCheckpointCost())
		{
			SDKS.TrackEvent("PurchaseComplete_Checkpoint");
			PlayerData.SpendSoftCurrency(GoatGameController.GetInstance().GetCheckpointCost());
			GoatGameController.GetInstance().AddCheckpoint();
			GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayPlaceFlag();
		}
	}
	
	public void UndoCheckpoint()
	{
		GoatGameController.GetInstance().UndoCheckpoint();
	}

	
	/// <summary>
	/// When affordable, this hides any visible results, spends minigameRestartCost and restarts.
	/// Otherwise the store opens: from the results screen without touching time, or from gameplay
	/// with time stopped and the in-game flag set, so CloseStores resumes time.
	/// </summary>
	public void TryRestartMinigame()
	{

		if(PlayerData.SoftCurrency >= minigameRestartCost)
		{
			if(resultsMenu.gameObject.activeInHierarchy)
			{
				HideResults();
			}
			PlayerData.SpendSoftCurrency(minigameRestartCost);
			GoatGameController.GetInstance().RestartMinigame();
			SDKS.TrackEvent("PurchaseComplete_Replay" + CampaignManager.GetInstance().GetLevelString());
		}else if(resultsMenu.gameObject.activeInHierarchy)
		{
			resultsMenu.Store(false,false);
		}
		else
		{
			Time.timeScale = 0;
			resultsMenu.Store(true, false);
		}
		
	}
	
	public void ToggleSwipeMode()
	{
		// The flag is static on DragControllrer; the label shows the mode just switched to.
		DragControllrer.isDragControl = !DragControllrer.isDragControl;
		
		if(DragControllrer.isDragControl)
		{
			swipeText.text = "Swipe Mode";
		}else
		{
			swipeText.text = "Tap Mode";
		}
	}
	
	public void ShowTutorialPrompt(string titleStr, string textStr, float duration)
	{
		tutorialPrompt.Show(Localization.Get(titleStr), Localization.Get(textStr),duration);
	}
	public void TutorialPromptDismissed()
	{
		tutorialPrompt.gameObject.SetActive(false);
		// Dismissing the prompt resets timeScale to 1, whatever it was before.
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Resets playedVenueArrival for the next run. The tutorial shows the death prompt instead of
	/// the results menu.
	/// </summary>
	public void ShowResults()
	{
		playedVenueArrival = false;
		GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayGameOver();
		if(CampaignManager.GetInstance().CurrentGoal.IsTutorial)
		{
			tutorialControls.SetActive(false);
			tutorialPrompt.gameObject.SetActive(false);
			miniPanel.SetActive(false);
			regularPanel.SetActive(false);
			controls.SetActive(false);
			tutorialDeathPrompt.SetActive(true);
			SDKS.TrackEvent("Display_TutFailRetry");
		}else
		{
			miniPanel.SetActive(false);
			regularPanel.SetActive(false);
			controls.SetActive(false);
			resultsMenu.Setup();
			resultsMenu.gameObject.SetActive(true);
			if(EveryplaySDK.HasRecording())
			{
				uploadButton.SetActive(true);
				watchButton.SetActive(true);
				
				// Upload stays disabled until WatchVideo enables it, so a recording must be
				// replayed before it can be uploaded.
				uploadButton.GetComponent<UIButton>().isEnabled = false;
			}else
			{
				uploadButton.SetActive(false);
				watchButton.SetActive(false);
			}
		}
	}
	public void HideResults()
	{
		resultsMenu.gameObject.SetActive(false);
		// Re-running SelectGamePanel restores whichever panel ShowResults hid.
		SelectGamePanel();
		controls.SetActive(true);
	}
	public void MinigameCompleted()
	{
		challengeCompleted.Show();
		// The completion banner stays up for 4 seconds before ChallengeCompletedFinished runs.
		Invoke("ChallengeCompletedFinished", 4);
	}
	/// <summary>
	/// Uses the same watched-flag rule as Start. When the post-minigame cutscene plays,
	/// GoatGameController.MinigameCompleted is deferred to CutsceneEnded.
	/// </summary>
	public void ChallengeCompletedFinished()
	{
		if(CampaignManager.GetInstance().CurrentGoal.HasPostMinigameCutscene)
		{
			if(CampaignManager.GetInstance().CurrentGoal.IsTutorial || !CampaignManager.GetInstance().CurrentGoal.environment.WatchedPostMiniCurrentCutscene)
			{
				challengeCompleted.Hide();
				Game.SetActive(false);
				cutscene.PlayCutscene(CampaignManager.GetInstance().CurrentGoal.PostMinigameCutscene, Cutscene.CutsceneType.PostMinigame);
				
			}else
			{
				GoatGameController.GetInstance().MinigameCompleted();
			}
		}else
		{
			GoatGameController.GetInstance().MinigameCompleted();
		}
		
	}
	/// <summary>
	/// After a post-minigame cutscene this finishes the minigame. After a pre-game or pre-minigame
	/// cutscene it marks the matching watched flag, except in a tutorial, and queues the game to
	/// start. Save runs in both cases so the flags persist.
	/// </summary>
	public void CutsceneEnded(Cutscene.CutsceneType cutsceneType)
	{
		Debug.Log ("cutscene ended");
		Goal goal = CampaignManager.GetInstance().CurrentGoal;
		if(cutsceneType == Cutscene.CutsceneType.PostMinigame)
		{
			if(!goal.IsTutorial)
			{
				goal.environment.WatchedPostMiniCurrentCutscene = true;
			}
			GoatGameController.GetInstance().MinigameCompleted();
		}else
		{
			if(!goal.IsTutorial)
			{
				if(cutsceneType == Cutscene.CutsceneType.PreGame)
				{
					goal.environment.WatchedCurrentCutscene = true;
				}else
				{
					goal.environment.WatchedPreMiniCurrentCutscene = true;
				}
			}
			needsToStartGame = true;
			cutscene.gameObject.SetActive(false);
		}
		PlayerData.Save();
	}

	public void ShowTutorialRetryPrompt()
	{
		tutorialControls.SetActive(false);
		tutorialOverPrompt.SetActive(true);
		controls.SetActive(false);
	}
	public void LeaveTutorial()
	{
		// Marks the tutorial goal complete, restores time and starts challenge 0.
		CampaignManager.GetInstance().CurrentGoalCompleted();
		SDKS.TrackEvent("Tutorial Complete");

		Time.timeScale = 1;
		tutorialOverPrompt.SetActive(false);
		GoatGameController.GetInstance().StartChallenge(0);
	}

	public void RetryTutorialFromFailure()
	{
		SDKS.TrackEvent("Clicked_TutFailRetry");
		RetryTutorial();
	}

	public void RetryTutorial()
	{
		tutorialControls.SetActive(true);
		tutorialDeathPrompt.SetActive(false);
		tutorialOverPrompt.SetActive(false);
		controls.SetActive(true);
		GoatGameController.GetInstance().RestartChallenge();

	}


	public void StartRecording()
	{
		// Record swaps to the stop button only when CanRecord reports true.
		if(EveryplaySDK.CanRecord())
		{
			SDKS.TrackEvent("EveryPlay Clicked");
			recordButton.SetActive(false);
			stopButton.SetActive(true);
			EveryplaySDK.Record();
		}
	}

	public void StopRecording()
	{
		EveryplaySDK.StopRecording();
		recordButton.SetActive(true);
		stopButton.SetActive(false);
	}
	public void WatchVideo()
	{
		EveryplaySDK.ReplayVideo();
		uploadButton.GetComponent<UIButton>().isEnabled = true;
	}
	public void UploadVideo()
	{
		EveryplaySDK.UploadVideo();
	}
	
	public void ShowIAPLoading()
	{
		IAPLoading.SetActive(true);
	}
	public void HideIAPLoading()
	{
		IAPLoading.SetActive(false);
	}
	public void ShowIAPPoup(string text)
	{
		IAPPopUp.SetActive(true);
		IAPPopUpText.text = text;
	}
	public void HideIAPPopup()
	{
		IAPPopUp.SetActive(false);
	}

	public void SkipSuccessful()
	{
		resultsMenu.SkipSuccessful();
	}
	public void ShowMoreGames()
	{
		PlayhavenSDK.DisplayContent(PlayhavenSDK.more_games);
	}
}
