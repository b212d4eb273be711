/*
 * Plays the game's sound effects as one-shots on one AudioSource, found on the object or added in
 * Awake. Each public method plays one named clip through Play, which skips clips not assigned and
 * does nothing while PlayerData has sound effects off.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
	public AudioClip ram, jump, tornado, tumble, headphones, death, rage, shades, spin, platinum, collapse, smashWood, meteor, record, flagRestart, venueArrival, placeFlag, gameOver, noteRamHit, noteRamMiss, notePlatform, noteGood, noteBad;
	private AudioSource source;

	void Awake() {
		source = GetComponent<AudioSource>();
		if (source == null) {
			// Added when missing, so Play always has a source after Awake.
			source = gameObject.AddComponent<AudioSource>();
		}
	}

	void Play(AudioClip clip) {
		if (clip != null && PlayerData.SFXOn()) {
			// PlayOneShot lets effects overlap instead of cutting off the one already playing.
			source.PlayOneShot(clip);
		}
	}

	public void PlayRamEffect() { Play(ram); }
	public void PlayJumpEffect() { Play(jump); }
	public void PlaySuckedIntoTornado() { Play(tornado); }
	public void PlayTumbleEffect() { Play(tumble); }
	public void PlayHeadphonesEffect() { Play(headphones); }
	public void PlayDeath() { Play(death); }
	public void PlayRageEffect() { Play(rage); }
	public void PlayShadesEffect() { Play(shades); }
	public void PlaySpinEffect() { Play(spin); }
	public void PlayPlatinumEffect() { Play(platinum); }
	public void PlayCollapseEffect() { Play(collapse); }
	public void PlaySmashWood() { Play(smashWood); }
	public void PlayMeteorEffect() { Play(meteor); }
	public void PlayRecordEffect() { Play(record); }
	public void PlayFlagRestart() { Play(flagRestart); }
	public void PlayVenueArrival() { Play(venueArrival); }
	public void PlayPlaceFlag() { Play(placeFlag); }
	public void PlayGameOver() { Play(gameOver); }
	public void PlayNoteRamHit() { Play(noteRamHit); }
	public void PlayNoteRamMiss() { Play(noteRamMiss); }
	public void PlayNotePlatform() { Play(notePlatform); }
	public void PlayNoteGood() { Play(noteGood); }
	public void PlayNoteBad() { Play(noteBad); }
}
