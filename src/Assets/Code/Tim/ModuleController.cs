using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Manages module state, including instantiating, attaching and removing modules at appropriate times.
/// </summary>
public class ModuleController : MonoBehaviour {
	
	public bool isMiniController;
	
	public GameObject[] modules;
	public static GameObject[] modules_save;
	
	public GameObject startModule;
	public GameObject endModule;
	
	public BlackSmoke blackSmoke;
	
	// Queue for what modules can be instantiated in a role
	private List<GameObject> moduleQueue;
	
	// List of modules that have already been instantiated and used
	private List<GameObject> usedModules;
	
	// Queue of modules that are visible/active
	private List<GameObject> activeModules;
	
	// List of modules to be added in
	private List<GameObject> modulesToAdd;
		
	// Flag for whether there is an end module
	private bool freePlay;
	
	// Flag for whether the end has been added
	private bool endAdded;
	
	// World distance of ALL modules created in current traverse
	private float totalDistance;
	
	// Stores how many modules have been instantiated in total
	private int currentModuleCount;
	
	/// <summary>
	/// The number of pending modules enabled at the start. The rest stay inactive until modules
	/// scroll off.
	/// </summary>
	public int activeModuleCount = 3;
		
	public float TotalDistance {
		get {
			return totalDistance;
		}
	}
	
	private void Awake() {
		ResetModules();
	}
	
	private void Start() { 
		// A static copy of the prefab list, readable without an instance.
		modules_save = modules;
	}
	
	// Update is called once per frame
	private void Update () {
		if (GoatGameController.GetInstance().GameActive) {
			// If first on queue is offscreen
			if (activeModules[0].GetComponent<Module>().IsOffscreen())
			{
				GoatGameController.GetInstance().CurrentFinishedModuleCount++;
			
				// Dequeue the module
				GameObject go = activeModules[0];
				activeModules.RemoveAt(0);			
				
				// The start module is a scene object, so it is disabled rather than destroyed and
				// can be reused by ResetModules.
				if (go == startModule) {
					go.SetActive(false);
				} else {
					Destroy(go);				
				}
				
				if (modulesToAdd.Count > 0) {
					InstantiateModule();
				}
				
				// Pre-create a module
				if (freePlay) {
					AddNewModulePrefab();
				}
			}
		}
	}
	
	public void ResetModules() {
		// Destroy any active or pending modules, except for the first one as it is in the scene
		if (activeModules != null) {
			// Pending modules are merged into the list so one pass destroys both.
			activeModules.AddRange(modulesToAdd);
			foreach (GameObject go in activeModules) {				
				if (go != startModule) {
					Destroy(go);
				}
			}
		}
		totalDistance = 0;
		
		currentModuleCount = 0;
		
		endAdded = false;
		
		GameObject.FindGameObjectWithTag(Tags.ObjectController).GetComponent<ObjectController>().ClearObjects();
					
		// Re-shuffle modules
		moduleQueue = new List<GameObject>();
		usedModules = new List<GameObject>();
		activeModules = new List<GameObject>();
		modulesToAdd = new List<GameObject>();
		foreach(GameObject go in modules) {
			bool canAdd = true;
			if (!isMiniController) {
				canAdd = CampaignManager.GetInstance().CurrentGoal.IsModuleSupported(go.name);
			} else {
				canAdd = CampaignManager.GetInstance().CurrentGoal.IsMiniModuleSupported(go.name);
			}
			
			if (canAdd) {
				moduleQueue.Add(go);
			}
		}		
		ShuffleQueue();		
		
		if (CampaignManager.GetInstance().CurrentGoal.IsInfinite) {
			freePlay = true;
		} else {
			freePlay = false;
		}
			
		// Load saved module shaz
		List<SavedModulePosition> list = GoatGameController.GetInstance().GetSaveModuleData();		
		if (!isMiniController && list != null && list.Count > 0 && GoatGameController.GetInstance().checkPointScene == Application.loadedLevelName) {	
			Debug.Log("Using Checkpoint");
			LoadModules(list);
			// Set after LoadModules, replacing the count that LoadModules built up.
			currentModuleCount = GoatGameController.GetInstance().ModuleCountProgress;			
		} else {
			startModule.SetActive(true);
			activeModules.Add(startModule);
		
			// Create initial module instances
			for (int i = 0; i < GoatGameController.GetInstance().ModuleCountTarget + 1; i++) {
				AddNewModulePrefab();
			}
										
			for (int i = 0; i < activeModuleCount; i++) {
				InstantiateModule();
			}
		}
		
		ResetBlackSmoke(false);
	}
	
	public void ResetBlackSmoke(bool isContinue) {
		if (blackSmoke != null) {
			blackSmoke.Reset(isContinue);
		}
	}
	
	/// <summary>
	/// Adds a new inactive module to the end of the pending queue.
	/// </summary>
	private void AddNewModulePrefab() {		
		// If end created, do nothing
		if (endAdded) {
			return;
		}
		
		// Get the last one on the pending or active queue		
		ModuleConnector lastModule = null;
		if (modulesToAdd.Count > 0) {
			lastModule = modulesToAdd[modulesToAdd.Count - 1].GetComponent<Module>().end;
		} else {
			lastModule = activeModules[activeModules.Count - 1].GetComponent<Module>().end;
		}
		
		GameObject nextModule = null;
		// If this is the last module and the level has ended, add the ending module.
		if (endModule == null || currentModuleCount < GoatGameController.GetInstance().ModuleCountTarget || freePlay) {
		
			currentModuleCount++;
			
			// Iterate through queue to find the next module matching the type we need
			foreach(GameObject module in moduleQueue) {
				// The next module's start connector type must match the previous module's end
				// type.
				if (module.GetComponent<Module>().start.type == lastModule.type) {
					nextModule = module;
					break;
				}
			}
		} else {
			nextModule = endModule;
			endAdded = true;
		}
	
		// If module found, dequeue it, instantiate it, add it to pending. Else reshuffle and call again.
		if (nextModule != null) {						
			// Track distance so we can get the player to the end at a specific time
			float dist = Vector3.Distance(nextModule.GetComponent<Module>().start.transform.position, nextModule.GetComponent<Module>().end.transform.position);
			
			totalDistance += dist;			
			
			moduleQueue.Remove(nextModule);	
			usedModules.Add(nextModule);
			
			// Instantiate module
			Vector3 position = lastModule.transform.position - nextModule.GetComponent<Module>().start.transform.localPosition;
			GameObject go = (GameObject)Instantiate(nextModule, position, Quaternion.identity);
			go.GetComponent<Module>().prefab = nextModule;
			go.SetActive(false);
			modulesToAdd.Add(go);		
			
			Debug.Log("Adding module: " + nextModule.name);
			Debug.Log("Total distance: " + totalDistance.ToString());
		} else {
			// When no queued module fits, the used ones go back, the queue is reshuffled and the
			// pick is retried. The count is decremented to undo the increment above.
			moduleQueue.AddRange(usedModules);
			usedModules = new List<GameObject>();
			ShuffleQueue();
			currentModuleCount--;
			AddNewModulePrefab();
		}
	}
	
	private void InstantiateModule() {
		GameObject go = modulesToAdd[0];
		modulesToAdd.RemoveAt(0);
		go.SetActive(true);
		
		activeModules.Add(go);
	}
	
	/// <summary>
	/// Shuffle the queue's contents.
	/// </summary>
	private void ShuffleQueue() {
		for(int i = 0; i < moduleQueue.Count; i++) {
			// Each slot is swapped with a random slot anywhere in the list.
			int j = UnityEngine.Random.Range(0, moduleQueue.Count);
			GameObject swap = moduleQueue[i];
			moduleQueue[i] = moduleQueue[j];
			moduleQueue[j] = swap;
		}
		
		for (int i = 0; i < moduleQueue.Count; i++) {
			Debug.Log("Module Queue: " + moduleQueue[i].name);
		}
	}
	
	public void AddCheckPoint(List<SavedModulePosition> list) {
		SaveActiveModules(list);	
		GoatGameController.GetInstance().ModuleCountProgress = currentModuleCount;
	}

	public void SaveActiveModules(List<SavedModulePosition> list) {
		foreach(GameObject go in activeModules) {
			if (go == startModule) {
				// The start module is saved by its scene name, and the others by prefab name, so
				// LoadModules can match or re-create them.
				SavedModulePosition savedModule = new SavedModulePosition(go.name, go.transform.position);
				list.Add(savedModule);			
			} else {
				SavedModulePosition savedModule = new SavedModulePosition(go.GetComponent<Module>().prefab.name, go.transform.position);
				list.Add(savedModule);
			}
		}
		
		foreach(GameObject go in modulesToAdd) {
			SavedModulePosition savedModule = new SavedModulePosition(go.GetComponent<Module>().prefab.name, go.transform.position);
			list.Add(savedModule);
		}
	}
	
	private void LoadModules(List<SavedModulePosition> list) {
		activeModules = new List<GameObject>();
		modulesToAdd = new List<GameObject>();
		foreach(SavedModulePosition savedModule in list) {
			
			string name = savedModule.getName();
			
			if (name == startModule.name) {
				startModule.SetActive(true);
				activeModules.Add(startModule);		
			} else {
				GameObject prefab = FindPrefab(name);
				if (prefab == null) {
					Debug.LogError("Saved Module not found: " + savedModule.getName());
				}
				
				GameObject go = (GameObject)Instantiate(prefab, savedModule.GetPos(), Quaternion.identity);
				go.GetComponent<Module>().prefab = prefab;
				
				go.SetActive(false);
				modulesToAdd.Add(go);
				
				if (prefab == endModule) {
					endAdded = true;
				}
				
				currentModuleCount++;
			}
		}
		
		// This expects at least activeModuleCount + 1 non-start modules in the save.
		for(int i = 0; i < activeModuleCount + 1; i ++) {
			InstantiateModule();
		}
		
		// The distance is restored from the controller, since placing saved modules does not add
		// to it.
		totalDistance = GoatGameController.GetInstance().TotalDistance;
	}
	
	public GameObject GetPlayerModule() {
		Transform p = GameObject.FindGameObjectWithTag(Tags.Player).transform;
		if (p != null & activeModules != null) {
			foreach (GameObject go in activeModules) {
				Module module = go.GetComponent<Module>();
				
				Transform start = module.start.transform;
				Transform end = module.end.transform;
				
				// The start is inclusive and the end exclusive, so a player on a seam belongs to
				// the later module.
				if (p.position.x >= start.position.x && p.position.x < end.position.x) {
					return go;
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// True when the player is on the end module or the active module right after it is the end.
	/// </summary>
	public bool IsOnEndModule() {
		GameObject go = GetPlayerModule();
		if (go != null) {		
			if (go.GetComponent<Module>().prefab == endModule) {
				return true;
			}
			
			int index = activeModules.LastIndexOf(go);
			if (activeModules.Count > index + 1) {
				GameObject nextGo = activeModules[index + 1];
				
				if (nextGo.GetComponent<Module>().prefab == endModule) {
					return true;
				}
			}
		}
		
		return false;
	}
	
	
	public GameObject FindPrefab(string name) {
		// The end module is checked separately because it is not in modules.
		if (endModule != null && endModule.name == name) {
			return endModule;
		}
	
		for (int i = 0; i < modules.Length; i++) {
			if (modules[i].name == name) {
				return modules[i];
			}
		}
		
		return null;
	}
	
}
