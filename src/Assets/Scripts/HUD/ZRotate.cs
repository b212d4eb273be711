using UnityEngine;

public class ZRotate : MonoBehaviour {
	public float speed = 30;
	// Update is called once per frame
	void Update () {
		transform.Rotate(0,0, speed * RealTime.deltaTime);
		
	}
}
