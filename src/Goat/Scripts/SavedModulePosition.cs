/*
 * Pairs a module name with a position, as listed in a checkpoint.
 */
using UnityEngine;

public class SavedModulePosition {
	string name;
	Vector3 position;

	public SavedModulePosition(string name, Vector3 position) {
		this.name = name;
		this.position = position;
	}

	public string getName() { return name; }
	public Vector3 GetPos() { return position; }
}
