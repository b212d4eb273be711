/*
 * Holds the state of the current challenge run behind one lazily created instance: score, coins,
 * minigame score, module progress and up to two checkpoints. The checkpoint, the score and the
 * two-checkpoint flag are static. The Saved snapshots current and previous keep what each
 * checkpoint needs for undo and restart. Starting a challenge resets the run and loads the target
 * scene through the Loading scene. AddCheckpoint snapshots and persists the run, and the restart
 * methods either reload the game scene or replay it in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoatGameController {
	/// <summary>
	/// What a checkpoint restores. AddCheckpoint copies pickups, so pickups collected later do not
	/// change a snapshot.
	/// </summary>
	class Saved {
		public checkpoint point;
		public float score;
		public int finishedModuleCount;
		public List<Vector3> pickups = new List<Vector3>();
	}

	public static bool isLowDevice;
	public static bool have2CheckPoints;
	public static checkpoint cPoint;
	public static float score;
	static GoatGameController instance;

	public bool GameActive;
	public bool WasFirstCheckpoint;
	public bool CanContinue;
	public bool IsMinigame;
	public int CollectedCoins;
	public int MiniScoreTarget;
	public int ModuleCountTarget;
	public int ModuleCountProgress;
	public int CurrentFinishedModuleCount;
	public float TotalDistance;
	public List<Vector3> pickups = new List<Vector3>();
	int miniScore;
	int checkpointCost;
	Vector3 playerPosition;
	Saved current, previous;
	GameObject flag;

	public static GoatGameController GetInstance() {
		if(instance == null)
			instance = new GoatGameController();
		return instance;
	}

	public bool HasCheckpoint { get { return cPoint != null; } }
	public string checkPointScene { get { return cPoint == null ? null : cPoint.checkPointScene; } }

	Environment CurrentEnvironment { get { return CampaignManager.GetInstance().CurrentGoal.environment; } }

	public void StartChallenge() {
		Begin(false);
	}

	public void StartChallenge(int environmentID) {
		StartChallenge(environmentID, false);
	}

	public void StartChallenge(int environmentID, bool isMinigame) {
		CampaignManager.GetInstance().SetCurrentEnvironment(environmentID);
		Begin(isMinigame);
	}

	/// <summary>
	/// ClearRun zeroes the module count before computing the cost, so a new challenge starts with a
	/// checkpoint cost of 10. A checkpoint stored in the environment becomes current with score 0
	/// and no pickups, and the player resumes at its position.
	/// </summary>
	void Begin(bool isMinigame) {
		Goal goal = CampaignManager.GetInstance().CurrentGoal;
		Environment env = goal.environment;
		ModuleCountTarget = goal.ModuleCountTarget;
		MiniScoreTarget = goal.MiniScoreTarget;
		score = 0;
		ClearRun();
		pickups = new List<Vector3>();
		previous = null;
		have2CheckPoints = false;
		cPoint = env.hasCheckpoint ? env.GetCheckpoint() : null;
		current = cPoint == null ? null : new Saved { point = cPoint };
		playerPosition = cPoint == null ? Vector3.zero : cPoint.position;
		IsMinigame = isMinigame;
		Load(isMinigame ? env.MinigameScene : env.GameScene, false);
	}

	void ClearRun() {
		GameActive = false;
		CollectedCoins = 0;
		miniScore = 0;
		CurrentFinishedModuleCount = 0;
		CalcCheckpointCost();
	}

	/// <summary>
	/// The target scene and menu flag go into Loading's static fields before the Loading scene
	/// itself is loaded.
	/// </summary>
	void Load(string scene, bool toMenu) {
		Loading.nextScene = scene;
		Loading.ToMenu = toMenu;
		Application.LoadLevel("Loading");
	}

	public void LoadMinigame() {
		IsMinigame = true;
		GameActive = false;
		miniScore = 0;
		Load(CurrentEnvironment.MinigameScene, false);
	}

	public void AddScore(float points) {
		score += points;
	}

	public int GetScore() {
		return (int)score;
	}

	public void AddMiniScore(int points) {
		miniScore += points;
	}

	public int GetMiniScore() {
		return miniScore;
	}

	public void PickupRetrieved(Vector3 position) {
		pickups.Add(position);
	}

	public Vector3 GetSavedPlayerPosition() {
		return playerPosition;
	}

	public void SetSavedPlayerPosition(Vector3 position) {
		playerPosition = position;
	}

	public List<SavedModulePosition> GetSaveModuleData() {
		return cPoint == null ? null : cPoint.savedModules;
	}

	/// <summary>
	/// A second checkpoint keeps the old snapshot as previous, so at most two exist. On a first
	/// checkpoint, previous becomes null.
	/// </summary>
	public void AddCheckpoint(bool first = false) {
		GameObject player = GameObject.FindGameObjectWithTag(Tags.Player);
		ModuleController modules = GameObject.FindGameObjectWithTag(Tags.ModuleController).GetComponent<ModuleController>();
		playerPosition = player.transform.position;
		checkpoint c = new checkpoint();
		c.checkPointScene = Application.loadedLevelName;
		c.position = playerPosition;
		c.firstCheckpoint = first;
		modules.AddCheckPoint(c.savedModules);
		TotalDistance = modules.TotalDistance;
		have2CheckPoints = cPoint != null;
		previous = have2CheckPoints ? current : null;
		cPoint = c;
		// The snapshot takes the score, the finished module count and a copy of the pickups as
		// they are at this moment.
		current = new Saved { point = c, score = score, finishedModuleCount = CurrentFinishedModuleCount, pickups = new List<Vector3>(pickups) };
		SaveCheckpoint();
		// A missing CHECKPOINT_TUTORIAL preference reads as 0, which also sets WasFirstCheckpoint
		// to true.
		WasFirstCheckpoint = PlayerPrefs.GetInt("CHECKPOINT_TUTORIAL") == 0;
		flag = null;
		if(!first) {
			player.GetComponent<GoatControls>().SpawnCheckpoint();
			Transform objects = GameObject.FindGameObjectWithTag(Tags.ObjectController).transform;
			// The flag is taken to be the last child of the ObjectController object just after
			// SpawnCheckpoint. UndoCheckpoint destroys it.
			flag = objects.GetChild(objects.childCount - 1).gameObject;
		}
	}

	/// <summary>
	/// Writes cPoint to the environment, even when it is null, and then saves the player data.
	/// </summary>
	void SaveCheckpoint() {
		CurrentEnvironment.SetCheckpoint(cPoint);
		PlayerData.Save();
		if(ObjectController.shouldSave)
			ObjectController.saveGameData();
	}

	/// <summary>
	/// Works only while two checkpoints exist. previous is set only in that case, so current is
	/// never null here. A second undo in a row returns early.
	/// </summary>
	public void UndoCheckpoint() {
		if(!have2CheckPoints)
			return;
		have2CheckPoints = false;
		current = previous;
		previous = null;
		cPoint = current.point;
		playerPosition = cPoint.position;
		SaveCheckpoint();
		if(flag != null)
			Object.Destroy(flag);
	}

	public void CalcCheckpointCost() {
		// After 3 finished modules the cost is 10 + 5 × 3 = 25.
		checkpointCost = 10 + 5 * CurrentFinishedModuleCount;
	}

	public int GetCheckpointCost() {
		return checkpointCost;
	}

	/// <summary>
	/// Saves the cleared state, so the environment loses its checkpoint as well.
	/// </summary>
	void ClearCheckpoint() {
		cPoint = null;
		current = previous = null;
		have2CheckPoints = false;
		playerPosition = Vector3.zero;
		SaveCheckpoint();
	}

	public void RestartChallenge() {
		ClearCheckpoint();
		pickups = new List<Vector3>();
		score = 0;
		Restart();
	}

	/// <summary>
	/// Restart runs ClearRun, which zeroes the module count, so the count is restored afterwards
	/// and the cost recomputed from it.
	/// </summary>
	public void RestartFromCheckpoint() {
		if(cPoint == null) {
			RestartChallenge();
			return;
		}
		playerPosition = cPoint.position;
		pickups = new List<Vector3>(current.pickups);
		score = current.score;
		Restart();
		CurrentFinishedModuleCount = current.finishedModuleCount;
		CalcCheckpointCost();
	}

	void Restart() {
		ClearRun();
		previous = null;
		have2CheckPoints = false;
		string scene = CurrentEnvironment.GameScene;
		// After a minigame, or when another scene is loaded, the game scene is reloaded. Otherwise
		// it is replayed in place by hiding the results and resetting the goat.
		if(IsMinigame || Application.loadedLevelName != scene) {
			IsMinigame = false;
			Load(scene, false);
		} else {
			Replay();
		}
	}

	void Replay() {
		GameObject.FindGameObjectWithTag(Tags.HUD).GetComponent<HUD>().HideResults();
		GameObject.FindGameObjectWithTag(Tags.Player).GetComponent<GoatControls>().Reset(false);
	}

	public void RestartMinigame() {
		GameActive = false;
		miniScore = 0;
		Replay();
	}

	/// <summary>
	/// The fresh snapshot uses the stored checkpoint and the current score, with no pickups and a
	/// module count of 0. With no stored checkpoint the call becomes a full restart.
	/// </summary>
	public void loadSaveCheckPoint() {
		current = new Saved { point = cPoint, score = score };
		IsMinigame = false;
		RestartFromCheckpoint();
	}

	public void GameOver() {
		GameActive = false;
		HUD hud = GameObject.FindGameObjectWithTag(Tags.HUD).GetComponent<HUD>();
		// Stops any running recording before the results are shown.
		if(EveryplaySDK.IsRecording())
			hud.StopRecording();
		hud.ShowResults();
	}

	public void MinigameCompleted() {
		// A tutorial goal only shows the retry prompt and keeps the run and its checkpoint.
		if(CampaignManager.GetInstance().CurrentGoal.IsTutorial) {
			GameObject.FindGameObjectWithTag(Tags.HUD).GetComponent<HUD>().ShowTutorialRetryPrompt();
			return;
		}
		ClearCheckpoint();
		CampaignManager.GetInstance().CurrentGoalCompleted();
		GameActive = false;
		IsMinigame = false;
		// Any other goal clears the checkpoint, is marked complete, and returns to SceneSelect
		// through Loading with the menu flag set.
		Load("SceneSelect", true);
	}

	public void ShowSongPurchase(Song song) {
		// Opens the song's link only when the song exists and its link is not empty.
		if(song != null && !string.IsNullOrEmpty(song.BuyLink))
			Application.OpenURL(song.BuyLink);
	}
}
