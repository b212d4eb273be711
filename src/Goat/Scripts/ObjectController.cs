/*
 * Links the static game state on GoatGameController to a shared saveData file. Saving copies the
 * current checkpoint and score into gameData and writes it. Loading reads the file and, if that
 * succeeds, copies the stored checkpoint back and asks the game controller to restore it. gameData
 * is static, so it is created by the first Start that runs with saving enabled.
 */
using UnityEngine;

public class ObjectController : MonoBehaviour {
	public bool wantToSaveGame = false;	
	public static saveData gameData;
	public static bool shouldSave = false;
	
	void Start(){		
		shouldSave = wantToSaveGame;		
		if(gameData == null && wantToSaveGame){
			gameData = new saveData(Application.persistentDataPath + "/" + "GoatSavedGames.gd");
		}
	}
		
	
	public void ClearObjects(){		
		for (int i = transform.childCount - 1; i >= 0; --i)
		    Destroy(transform.GetChild(i).gameObject);
	}
	
	public void save() {
		saveGameData();
	}
	
	public void load(){
		if(!wantToSaveGame){
			return;
		}
		loadGameData();
	}
	
	/// <summary>
	/// Needs gameData to exist already; unlike load(), save() reaches this without checking
	/// wantToSaveGame.
	/// </summary>
	public static void saveGameData(){
		gameData.setCheckPoint(GoatGameController.cPoint);
		gameData.setScore(GoatGameController.score);
		gameData.save();
	}
	
	public static void loadGameData(){
		if(gameData.load()){
			checkpoint c = gameData.getCheckPoint();
			if(GoatGameController.cPoint == null){
				GoatGameController.cPoint = new checkpoint();
			}
			// Fields are copied into the existing cPoint rather than replacing it, so other
			// holders of that object also see the loaded values.
			GoatGameController.cPoint.checkPointScene = c.checkPointScene;
			GoatGameController.cPoint.savedModules = c.savedModules;
			GoatGameController.cPoint.position = c.position;
			GoatGameController.score = gameData.getScore();
			GoatGameController.GetInstance().loadSaveCheckPoint();
		}
	}
}
