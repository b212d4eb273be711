/*
 * Spawns copies of a prefab every period seconds from a prebuilt pool, once this object nears the
 * right edge of the camera view. Start fills the pool, Update counts time and calls Spawn, and
 * Spawn takes a pooled copy or makes a new one. After count spawns, or once the spawner drifts
 * well past the left edge, it deactivates itself and destroys the copies still pooled.
 */
using UnityEngine;
using System.Collections.Generic;

public class RepeatCreateInstance : MonoBehaviour {	
	
	public GameObject prefab;
	public int count;
	public bool onlyWhenOnScreen;
	public float period = 5.0f;
	public bool parentToParent = true;
	public Vector3 startForce;
		
	// Camera
	private Camera mainCamera;
	
	// Time counter
	private float timer;
	private int counter;
	
	// Pool for recyling
	private List<GameObject> objectPool;
	
	private bool canSpawn;
	
	// Use this for initialization
	void Awake () {
		// Because the timer starts at period, the first Update with canSpawn set already passes
		// the check and spawns at once.
		timer = period;
	}
	
	void Start () {
		mainCamera = GameObject.FindGameObjectWithTag(Tags.MainCamera).GetComponent<Camera>();
		
		// With no count limit, two copies are pooled, and Spawn instantiates more after they run
		// out.
		int poolSize = 2;
		if (count > 0) {
			poolSize = count;
		}
				
		objectPool = new List<GameObject>();
		for (int i = 0; i < poolSize; i++) {
			GameObject go = (GameObject)Instantiate(prefab, transform.position, prefab.transform.rotation);
			go.SetActive(false);
			if (parentToParent) {
				go.transform.parent = transform.parent;
			} else {
				go.transform.parent = GameObject.FindGameObjectWithTag(Tags.ObjectController).transform;
			}
			objectPool.Add(go);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (canSpawn) {
			timer += Time.deltaTime;
			
			if (timer > period) {			
				Spawn();
				timer = 0;
				counter++;	
					
				// A count of zero or less means no limit; with count 3, the third spawn shuts the
				// spawner down.
				if (count > 0 && counter >= count) {
					gameObject.SetActive(false);
					foreach (GameObject go in objectPool) {
						Destroy(go);
					}
					objectPool.Clear();
				}
			}
			
			if (IsFarLeftOfScreen()) {
				gameObject.SetActive(false);
				foreach (GameObject go in objectPool) {
					Destroy(go);
				}
				objectPool.Clear();
			}
		} else if (IsReadyToSpawn()) {
			canSpawn = true;
		}
	}
	
	private void Spawn() {	
		GameObject go = null;
		if (objectPool.Count > 0) {
			go = objectPool[0];
			go.SetActive(true);
			objectPool.RemoveAt(0);
		} else {
			go = (GameObject)Instantiate(prefab, transform.position, prefab.transform.rotation);
			if (parentToParent) {
				go.transform.parent = transform.parent;
			} else {
				go.transform.parent = GameObject.FindGameObjectWithTag(Tags.ObjectController).transform;
			}
		}
		
		if (go.rigidbody2D != null) {
			go.rigidbody2D.AddForce(startForce);
		}
	}
	
	public bool IsReadyToSpawn() {
		Vector3 pos = mainCamera.WorldToViewportPoint(transform.position);
		// Viewport x runs from 0 to 1 across the screen, so 1.1 is just past the right edge.
		if (pos.x < 1.1f) {
			return true;
		}
		return false;
	}
	
	public bool IsOffscreen() {
		Vector3 pos = mainCamera.WorldToViewportPoint(transform.position);
		if (pos.x < -0.1f || pos.x > 1.1f) {
			return true;
		}
		return false;
	}
	
	public bool IsFarLeftOfScreen() {
		Vector3 pos = mainCamera.WorldToViewportPoint(transform.position);
		if (pos.x < -0.5f) {
			return true;
		}
		return false;
	}
	
}
