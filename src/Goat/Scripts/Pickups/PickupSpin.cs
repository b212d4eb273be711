using UnityEngine;

public class PickupSpin : MonoBehaviour {
	//Defines a rotation using Euler angles. 
	static Vector3 rotationSpeed = new Vector3 (0,90,0); 

	void Update () {
		transform.Rotate (rotationSpeed * Time.deltaTime);
	}
}
