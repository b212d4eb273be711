/*
 * Covers progress through a level: buying and undoing checkpoint flags, dying back to a flag,
 * resuming at it after a restart, the portal to the minigame and its note score, completing goals
 * until the City opens, the intro cutscene, and the new player's tutorial. The helpers chain
 * together: Play starts fresh, runs setup and launches; ToMinigame runs to the portal and rams it;
 * ToFinish hits notes and runs to the finish line. Saved reads files from the data folder to check
 * what was written.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	/// <summary>
	/// Holds two commands in one string; only the local Do splits it at the newline.
	/// </summary>
	const string Ram = "touch RamButton 900 300\nrelease RamButton 900 300";
	static GoatControls Goat { get { return Game.Get<GoatControls>("Goat"); } }
	static int ActiveCount(string name) { return Engine.Objects.Count(g => g.name == name && g.activeInHierarchy); }
	static string Saved(string file) { return File.ReadAllText(Path.Combine(Application.persistentDataPath, file)); }
	/// <summary>
	/// Names and positions of the active level modules, compared before and after a checkpoint
	/// restart.
	/// </summary>
	static string Modules() { return string.Join(",", Engine.Objects.Where(g => g.activeInHierarchy && g.GetComponent<Module>() != null).Select(g => g.name + g.transform.position)); }

	/// <summary>
	/// Splits every argument at newlines, so Ram can be passed among other commands.
	/// </summary>
	static string Do(params string[] lines) { return Game.Do(lines.SelectMany(l => l.Split('\n')).ToArray()); }

	static void Until(string name)
	{
		// Polls up to 1200 steps of 0.1 s (120 s). It does not assert that the object appeared;
		// the caller's next step fails instead.
		for (int i = 0; i < 1200 && Commands.Find(name) == null; i++) Game.Do("wait 0.1");
	}

	static void Launch() { Game.Do("send PlayButton OnClick", "wait 0.1", "send LevelItem(Clone) LaunchScene", "wait 3"); }

	static void Play(params string[] before)
	{
		Game.Start(true);
		Game.Do(before);
		Launch();
		Game.Do("send SkipCutscene OnClick", "wait 1");
	}

	// runs on to the portal and rams into it; cutscenes are left to end by themselves
	static void ToMinigame()
	{
		Until("Goat");
		Do(Ram);
		Until("Portal");
		Do("wait 4", Ram, "wait 0.1", "hit Portal", "wait 9");
	}

	static void ToFinish(params string[] notes)
	{
		Game.Do(notes);
		Do(Ram);
		Until("FinishLine");
		Game.Do("hit FinishLine", "wait 1");
	}

	[Fact]
	public void ACheckpointCostsRecordsShowsTheFlagAndDyingRestartsThere()
	{
		Play();
		// After 8 s of running, a flag costs 15 records.
		Do(Ram, "wait 8");
		int cost = int.Parse(Game.Text("CheckpointCost"));
		Assert.Equal(15, cost);
		Game.Do("send CheckpointButton OnClick", "wait 0.1");
		Assert.Equal(750 - cost, PlayerData.SoftCurrency);
		Vector3 flag = Commands.Find("CheckpointFlag(Clone)").transform.position;
		string modules = Modules();
		// Dying and choosing the last checkpoint puts the goat on the flag with the same modules
		// around it.
		Game.Do("wait 5", "hit Pit", "wait 2", "send LastCheckpointButton OnClick", "wait 0.1");
		Assert.Equal(flag, Goat.transform.position);
		Assert.Equal(modules, Modules());
		Assert.Contains("Scene=\"Farm\" First=\"False\"", Saved("GoatSavedGames.gd"));
		// the program ended and started again on the same data folder
		Game.Do("send PauseButton OnClick", "send QuitToMenuButton OnClick", "wait 1");
		// Restarting on the same folder and launching restores the flag, and the goat has already
		// moved past it.
		Game.Start(true, Application.persistentDataPath);
		Launch();
		Assert.Equal(flag, Commands.Find("CheckpointFlag(Clone)").transform.position);
		Assert.True(Goat.transform.position.x > flag.x);
		// The checkpoint is cleared from the level list, and after another restart that button is
		// gone.
		Game.Do("send PauseButton OnClick", "send QuitToMenuButton OnClick", "wait 1", "send PlayButton OnClick", "wait 0.1", "send ClearCheckpoint OnClick");
		Game.Start(true, Application.persistentDataPath);
		Game.Do("send PlayButton OnClick", "wait 0.1");
		Assert.Null(Commands.Find("ClearCheckpoint"));
	}

	[Fact]
	public void UndoRemovesTheNewestFlagWithoutRefundAndTheOneBeforeHolds()
	{
		Play();
		Assert.Null(Commands.Find("UndoCheckpointButton"));
		Game.Do("send CheckpointButton OnClick", "wait 1");
		Vector3 first = Commands.Find("CheckpointFlag(Clone)").transform.position;
		// A second flag is placed. Undo removes it without refunding its cost, and the button
		// hides after that one undo.
		Game.Do("send CheckpointButton OnClick", "wait 0.1");
		int records = PlayerData.SoftCurrency;
		Assert.Equal(2, ActiveCount("CheckpointFlag(Clone)"));
		Game.Do("send UndoCheckpointButton OnClick", "wait 0.5");
		Assert.Equal(1, ActiveCount("CheckpointFlag(Clone)"));
		Assert.Null(Commands.Find("UndoCheckpointButton"));
		Assert.Equal(records, PlayerData.SoftCurrency);
		Game.Do("hit Pit", "wait 2", "send LastCheckpointButton OnClick", "wait 0.1");
		Assert.Equal(first, Goat.transform.position);
	}

	[Fact]
	public void WithoutTheRecordsTheFlagOpensTheStoreAndStopsTime()
	{
		// The two upgrade purchases leave 0 records, so a flag cannot be paid for.
		Play("send UpgradesButton OnClick", "wait 0.1", "send Background OnClick", "send Background OnClick", "send CloseStore OnClick");
		Assert.Equal(0, PlayerData.SoftCurrency);
		Game.Do("send CheckpointButton OnClick", "wait 0.1");
		// The store opens with time stopped. Closing it restores time, and no flag is placed.
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Commands.Find("RecordPacks"));
		Game.Do("send CloseStoreButton OnClick", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, ActiveCount("CheckpointFlag(Clone)"));
	}

	[Fact]
	public void ThePortalLeadsToTheMinigameWhoseNotesFillTheAmpAndTheTargetCompletesTheGoal()
	{
		Play();
		ToMinigame();
		Assert.Equal("FarmMinigame", Application.loadedLevelName);
		Assert.Equal("/ 10", Game.Text("MiniScoreTarget"));
		Game.Do("hit RunThroughNote", "wait 1");
		// The target is 10. One run-through note scores 10 and fills the amp halfway.
		Assert.Equal(0.5f, Game.Get<UIProgressBar>("AmpMeter").value, 2);
		Assert.Equal("10", Game.Text("MiniScore"));
		ToFinish();
		Assert.Contains("ChallengeCompletedTitle", Game.Do("show"));
		Game.Do("wait 5");
		Assert.Equal("SceneSelect", Application.loadedLevelName);
	}

	[Fact]
	public void AMissedTargetShowsTheResultsWithAReplayForRecords()
	{
		Play();
		ToMinigame();
		ToFinish("hit RunThroughNote", "hit BadNote");
		Game.Do("wait 2");
		Assert.Equal("50", Game.Text("ReplayCost"));
		// The skip button's purchase is cancelled, so the challenge is not marked complete.
		Assert.Contains("IAPPopUpText: The purchase was cancelled.", Game.Do("send SkipButton OnClick", "wait 0.1", "show"));
		Assert.Null(Commands.Find("ChallengeCompleted"));
		// The replay costs 50 records (750 - 50 = 700) and restarts the minigame near its start.
		Game.Do("send ReplayButton OnClick", "wait 0.1");
		Assert.Null(Commands.Find("Results"));
		Assert.Equal(700, PlayerData.SoftCurrency);
		Assert.Equal("FarmMinigame", Application.loadedLevelName);
		Assert.True(Goat.transform.position.x < 1);
	}

	[Fact]
	public void APreGameCutsceneHidesTheGameTillItEndsAndIsNotShownAgain()
	{
		Game.Start(true);
		Launch();
		Assert.Equal("FarmIntro", Game.Text("CutsceneText"));
		// While the cutscene plays, the game object is absent and the score stays 0.
		Assert.Null(Commands.Find("Game"));
		Assert.Equal("0", Game.Text("Score"));
		Game.Do("wait 5");
		Assert.Null(Commands.Find("Cutscene"));
		Assert.NotNull(Commands.Find("Goat"));
		Game.Do("wait 1");
		Assert.NotEqual("0", Game.Text("Score"));
		// Watching the cutscene is saved, and the first tutorial prompt follows it.
		Assert.Contains("WatchedCurrentCutscene=\"True\"", Saved("playerData.xml"));
		Assert.Equal("Place a flag to come back here when you fall.", Game.Text("PromptText"));
		Game.Do("send PauseButton OnClick", "send QuitToMenuButton OnClick", "wait 1");
		// A second launch shows neither the cutscene nor the prompt.
		Launch();
		Assert.Null(Commands.Find("Cutscene"));
		Assert.Null(Commands.Find("TutorialPrompt"));
	}

	[Fact]
	public void EachGoalDoneMovesTheFarmOnAndTheLastOneOpensTheCity()
	{
		Game.Start(true);
		// Each pass completes one goal and expects the next one's description; the third pass
		// marks the farm complete.
		foreach (string next in new[] { "Rock the county fair", "Headline the harvest show", "Complete!" })
		{
			Launch();
			ToMinigame();
			ToFinish("hit RunThroughNote", "hit RunThroughNote#2");
			Game.Do("wait 12");
			Assert.Contains("LevelName: The Farm\nLevelDesc: " + next, Game.Do("send PlayButton OnClick", "wait 0.1", "show"));
		}
		Assert.Contains("LevelName: The City\nLevelDesc: Reach the street gig", Game.Do("show"));
		// Finishing the farm raises both unlock levels, adds the Rex sticker and saves the
		// environment as complete.
		Assert.Contains("EnvironmentUnlockLevel=\"1\" PowerupUnlockLevel=\"4\"", Saved("playerData.xml"));
		Assert.Contains("<Sticker ID=\"Rex\" />", Saved("playerData.xml"));
		Assert.Contains("<EnvironmentData ID=\"0\" CurrentGoalID=\"4\" Checkpoint=\"False\" Complete=\"True\"", Saved("playerData.xml"));
	}

	[Fact]
	public void ANewPlayersTutorialRunsToItsMinigameAndLeavingItGoesOnToTheFarm()
	{
		// Without the tutorial flag, the game opens the tutorial intro.
		Game.Start();
		Assert.Equal("TutorialIntro", Game.Text("CutsceneText"));
		Game.Do("send SkipCutscene OnClick", "wait 1");
		ToMinigame();
		Assert.Equal("TutorialMinigame", Application.loadedLevelName);
		// a tip dismissed with OK leaves the next one free to show
		Game.Do("hit BadNote", "wait 0.5", "send PromptOKButton OnClick", "hit RamNote", "wait 0.5");
		Assert.Equal("Hit yellow notes to score.", Game.Text("PromptText"));
		ToFinish("hit RunThroughNote", "hit RunThroughNote#2");
		Game.Do("wait 5");
		Assert.Equal("TutorialOutro", Game.Text("CutsceneText"));
		Assert.Contains("TutorialOverTitle: Tutorial complete!", Game.Do("send SkipCutscene OnClick", "show"));
		Assert.NotNull(Commands.Find("RetryTutorialButton"));
		Game.Do("send LeaveTutorialButton OnClick", "wait 3");
		// Leaving saves TUTORIAL = 1 in the data folder's PlayerPrefs and loads the farm.
		Assert.Contains("i TUTORIAL 1", Saved("PlayerPrefs.txt"));
		Assert.Equal("Farm", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialDeathCostsNothingAndItsPromptsRetryTheTutorial()
	{
		Game.Start();
		// A death in the tutorial costs no records and shows a retry prompt instead of the
		// results.
		Game.Do("send SkipCutscene OnClick", "wait 1", "hit DangerBlock", "wait 2");
		Assert.Equal("Ouch! Try again.", Game.Text("TutorialDeathTitle"));
		Assert.Equal(750, PlayerData.SoftCurrency);
		Assert.Null(Commands.Find("Results"));
		Game.Do("send TutorialRetryButton OnClick", "wait 1");
		Assert.Null(Commands.Find("TutorialDeath"));
		Assert.Equal(GoatControls.GoatState.Ready, GoatControls.goatState);
		ToMinigame();
		ToFinish("hit RunThroughNote");
		// Retrying from the end of the tutorial reloads it and sets the flag back to 0.
		Game.Do("wait 5", "send SkipCutscene OnClick", "send RetryTutorialButton OnClick", "wait 3");
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("TUTORIAL"));
	}
}
