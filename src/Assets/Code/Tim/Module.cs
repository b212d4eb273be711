using UnityEngine;

public class Module : MonoBehaviour {
	
	public ModuleConnector start;
	public ModuleConnector end;
	
	// Prefab instance, set in ModuleController
	public GameObject prefab;

	// For detecting offscreen
	private Camera mainCamera;
	
	// Use this for initialization
	void Start () {
		mainCamera = GameObject.FindGameObjectWithTag(Tags.MainCamera).GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Return true if module is entirely offscreen
	/// </summary>
	public bool IsOffscreen() {
		if (mainCamera == null) {
			mainCamera = GameObject.FindGameObjectWithTag(Tags.MainCamera).GetComponent<Camera>();
		}
		
		Vector3 pos = mainCamera.WorldToViewportPoint(end.transform.position);
		
		if (pos.x < -0.2) {
			return true;
		}
		
		return false;
	}
}
