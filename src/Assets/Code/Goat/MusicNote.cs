/*
 * Each note reacts to the player through collision or trigger callbacks. The first contact runs
 * NoteTriggered once, guarded by triggered, which plays a sound and an effect and changes the mini
 * score according to noteType. While contact continues, Platform notes cancel the goat's fall, and
 * Ram notes are dragged along with a ramming goat while scoreEarned accumulates. MakeHarmless and
 * MakeNotHarmless grey or restore the glow before the first contact. Update destroys the note once
 * it is left of the screen.
 */
using UnityEngine;

public class MusicNote : MonoBehaviour {

	public GameObject goodEffect;
	public GameObject badEffect;
	public GameObject ramEffect;
		
	/// <summary>
	/// Read from the glow child in Awake so MakeNotHarmless can restore it after MakeHarmless turns
	/// it gray.
	/// </summary>
	private Color originalGlowColor;
	
	/// <summary>
	/// Set on the first player contact. It blocks repeat scoring and makes MakeHarmless and
	/// MakeNotHarmless do nothing afterwards.
	/// </summary>
	private bool triggered;
	/// <summary>
	/// True only if the goat was ramming when it first touched a Ram note. The trigger-stay drag
	/// requires it.
	/// </summary>
	private bool caught;
	private bool harmless;
	
	public MusicNoteType noteType;
	/// <summary>
	/// playerStartX and noteStartX are captured at first contact so the note can keep the same x
	/// offset from the goat.
	/// </summary>
	private float playerStartX;
	private float noteStartX;
	private float scoreEarned;
	
	// Effect instance destroyed together with the note
	private GameObject effect;
	
	private AudioController audioController;
	
	private void Awake() {
		// Child 0 is treated as the glow throughout. Using renderer.material gives this renderer
		// its own material, so colour changes affect only this note.
		Transform glow = transform.GetChild(0);
		Material mat = glow.renderer.material;
		originalGlowColor = mat.color;
	}
	
	private void Start() {
		audioController = GameObject.FindGameObjectWithTag(Tags.AudioController).GetComponent<AudioController>();
	}
	
	private void Update() {
		if (IsLeftOfScreen()) {
			Kill();
		}
	}
	
	private void OnCollisionEnter2D(Collision2D coll) {
		// NoteTriggered does not use the positions, so recording them after the call is harmless.
		if (coll.gameObject.tag == Tags.Player && !triggered) {					
			NoteTriggered(coll.gameObject.GetComponent<GoatControls>());
			playerStartX = coll.transform.position.x;
			noteStartX = transform.position.x;
			scoreEarned = 0;
		}
	}
	
	private void OnCollisionStay2D(Collision2D coll) {	
		Debug.Log("OnCollisionStay");
		if (coll.gameObject.tag == Tags.Player) {			
			GoatControls goat = coll.gameObject.GetComponent<GoatControls>();
						
			if (noteType == MusicNoteType.Platform) {
				// Only downward velocity is zeroed, so the goat rests on the note but can still
				// jump up.
				if (goat.rigidbody2D.velocity.y < 0) {
					goat.rigidbody2D.velocity = new Vector2(goat.rigidbody2D.velocity.x, 0);
				}
			} else if (noteType == MusicNoteType.Ram) {
				// Unlike the trigger path, this branch does not check caught, and it only hides
				// the glow when ramming stops.
				if (goat.IsRamming()) {
					// Hold out for the length of transit from center of screen
					float posX = goat.transform.position.x - playerStartX + noteStartX;
					transform.position = new Vector3(posX, transform.position.y, transform.position.z);						
					
					// Increase by 25 per second
					scoreEarned += 25 * Time.deltaTime;
				} else {
					transform.GetChild(0).gameObject.SetActive(false);
				}
			}
		}
	}
	
	private void OnCollisionExit2D(Collision2D coll) {	
		if (coll.gameObject.tag == Tags.Player) {			
			if (noteType == MusicNoteType.Ram) {				
				transform.GetChild(0).gameObject.SetActive(false);
			}
		}
	}
	
	private void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == Tags.Player && !triggered) {						
			NoteTriggered(coll.gameObject.GetComponent<GoatControls>());
			playerStartX = coll.transform.position.x;
			noteStartX = transform.position.x;
			scoreEarned = 0;
		}
	}
	
	private void OnTriggerStay2D(Collider2D coll) {	
		if (coll.gameObject.tag == Tags.Player) {			
			GoatControls goat = coll.gameObject.GetComponent<GoatControls>();
			if (noteType == MusicNoteType.Platform) {
				if (goat.rigidbody2D.velocity.y < 0) {
					goat.rigidbody2D.velocity = new Vector2(goat.rigidbody2D.velocity.x, 0);
				}
			} else if (noteType == MusicNoteType.Ram && caught) {
				if (goat.IsRamming()) {
					// Hold out for the length of transit from center of screen
					float posX = goat.transform.position.x - playerStartX + noteStartX;
					transform.position = new Vector3(posX, transform.position.y, transform.position.z);						
					
					// Increase by 25 per second
					scoreEarned += 25 * Time.deltaTime;
				} else {
					transform.GetChild(0).gameObject.SetActive(false);
					// Once ramming stops, the note is removed together with any stored effect.
					Kill();
				}
			}
		}
	}
	
	private void NoteTriggered(GoatControls goat) {
		// Set before the harmless check, so touching a harmless note still uses it up with no
		// score, sound or effect.
		triggered = true;		
		
		if (harmless) {
			return;
		}
		
		if (noteType == MusicNoteType.Ram) {
			if (goat.IsRamming()) {
				// Effect
				if (ramEffect != null) {
					Instantiate(ramEffect, transform.position, transform.rotation);
				}
				
				audioController.PlayNoteRamHit();
				
				caught = true;
				
				GoatGameController.GetInstance().AddMiniScore(10);
			} else {
				// Tutorial - Did not hit
				if (PlayerPrefs.GetInt("YELLOWNOTE_TUTORIAL") < 2) {
					GameObject.FindGameObjectWithTag(Tags.HUD).GetComponent<HUD>().ShowTutorialPrompt(string.Empty, "TUT_YELLOWNOTE", 3.0f);
					PlayerPrefs.SetInt("YELLOWNOTE_TUTORIAL", PlayerPrefs.GetInt("YELLOWNOTE_TUTORIAL") + 1);
					PlayerPrefs.Save();	
				}
				
				// Effect
				if (badEffect != null && !GoatGameController.isLowDevice) {
					Instantiate(badEffect, transform.position, transform.rotation);				
				}
				
				audioController.PlayNoteRamMiss();		
				
				caught = false;	
			}
		} else if (noteType != MusicNoteType.Bad) {
			// Effect
			if (goodEffect != null && !GoatGameController.isLowDevice) {
				Instantiate(goodEffect, transform.position, transform.rotation);
			}
			
			transform.GetChild(0).gameObject.SetActive(false);
			
			if (noteType == MusicNoteType.Platform) {
				if (goat.rigidbody2D.velocity.y < 0) {
					goat.rigidbody2D.velocity = new Vector2(goat.rigidbody2D.velocity.x, 0);
				}
				audioController.PlayNotePlatform();
			} else {
				audioController.PlayNoteGood();
			}
			
			GoatGameController.GetInstance().AddMiniScore(10);
		} else {
			// Tutorial
			if (PlayerPrefs.GetInt("REDNOTE_TUTORIAL") < 2) {
				GameObject.FindGameObjectWithTag(Tags.HUD).GetComponent<HUD>().ShowTutorialPrompt(string.Empty, "TUT_REDNOTE", 3.0f);
				PlayerPrefs.SetInt("REDNOTE_TUTORIAL", PlayerPrefs.GetInt("REDNOTE_TUTORIAL") + 1);
				PlayerPrefs.Save();	
			}
			
			// Effect
			if (badEffect != null && !GoatGameController.isLowDevice) {
				// The instance is kept so Kill destroys it along with the note.
				effect = (GameObject)Instantiate(badEffect, transform.position, transform.rotation);
			}
			
			transform.GetChild(0).gameObject.SetActive(false);
			
			audioController.PlayNoteBad();
			
			GoatGameController.GetInstance().AddMiniScore(-10);
		}
	}
	
	public void MakeHarmless() {
		// After triggering, the harmless state and colour are fixed.
		if (triggered) {
			return;
		}
		
		Transform glow = transform.GetChild(0);
		Material mat = glow.renderer.material;
		harmless = true;
		mat.color = Color.gray;
	}
	
	public void MakeNotHarmless() {
		if (triggered) {
			return;
		}
		Transform glow = transform.GetChild(0);
		Material mat = glow.renderer.material;
		harmless = false;
		mat.color = originalGlowColor;
	}
	
	private void Kill() {
		if (effect != null) {
			Destroy(effect);
		}
		
		Destroy(gameObject);
	}
	
	public bool IsLeftOfScreen() {
		Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);
		// A value of -0.1 in viewport space means a tenth of the screen width past the left edge.
		if (pos.x < -0.1f) {
			return true;
		}
		return false;
	}
	
	public enum MusicNoteType {		
		RunThrough,
		Platform,
		Ram,
		Bad,
	}
}
