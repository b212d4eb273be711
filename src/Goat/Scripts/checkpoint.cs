/*
 * Data for a checkpoint: its scene, saved module positions, a position and a first-checkpoint
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class checkpoint {
	public string checkPointScene;
	public List<SavedModulePosition> savedModules = new List<SavedModulePosition>();
	public Vector3 position;
	public bool firstCheckpoint;
}
