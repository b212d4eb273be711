/*
 * Drops a platform once the player contacts it with a contact normal pointing partly downward. The
 * first such contact plays the collapse sound and sets a constant fall speed. Touching ground
 * while falling spawns the optional effect and destroys the object.
 */
using UnityEngine;

//Obstacle that falls when the player hits it.
public class Collapse : MonoBehaviour {

	private bool fall; //Should this begin to fall
	public float timer;
	public float timerStart = .25f;
	public float fallingSpeed = -3;
	public GameObject DestroyEffect;

	void Start () {
		timer = timerStart;
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == Tags.Player) {
			Vector3 _normal = coll.contacts [0].normal;
			// Runs on any player contact, including one that does not start the fall, so the body
			// stops responding to physics forces.
			gameObject.rigidbody2D.isKinematic = true;

			if (Vector3.Dot (_normal, Vector3.up) < 0) { 
				if(!fall){
					GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>().PlayCollapseEffect();
				}
				fall = true;
				gameObject.rigidbody2D.velocity = new Vector2(0f, fallingSpeed);
			}
		}
		else if(coll.gameObject.tag == Tags.Ground && fall){
			Terminate();
		}
	}

	void Update() {
	}

	void FixedUpdate()
	{
	}

	public virtual void Terminate(){
		if(DestroyEffect != null){
			Instantiate(DestroyEffect, transform.position, Quaternion.identity);
		}
		Destroy(gameObject);
	}

}
