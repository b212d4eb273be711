using UnityEngine;

public class ParticleSortingLayer : MonoBehaviour {
	
	// --- Sets the sorting order of particle system based on inspector input.

	public string pLayer = "FrontForeground";
	public int pOrder = 1;

	void Start () {
		if(particleSystem != null){
			particleSystem.renderer.sortingLayerName = pLayer;
			particleSystem.renderer.sortingOrder = pOrder;
		}else if(GetComponent<ParticleRenderer>() != null){
			GetComponent<ParticleRenderer>().sortingLayerName = pLayer;
		}else{
			Debug.LogWarning("No particle system found");
		}
	}
}
