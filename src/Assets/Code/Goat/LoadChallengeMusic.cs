/*
 * Chooses the music for the current goal: RestartMusic, also run from Start, stops the
 * AudioSource, takes the goal's minigame or game song ID and plays the clip whose name equals it.
 */
using UnityEngine;

public class LoadChallengeMusic : MonoBehaviour {
	public AudioClip[] songs;

	void Start() {
		RestartMusic();
	}

	public void StopMusic() {
		GetComponent<AudioSource>().Stop();
	}

	public void RestartMusic() {
		AudioSource source = GetComponent<AudioSource>();
		source.Stop();
		Goal goal = CampaignManager.GetInstance().CurrentGoal;
		bool mini = GoatGameController.GetInstance().IsMinigame;
		if (!(mini ? goal.HasMinigameSong() : goal.HasSong())) {
			return;
		}
		string id = "" + (mini ? goal.MinigameSongID : goal.GameSongID);
		foreach (AudioClip song in songs) {
			if (song.name == id) {
				source.clip = song;
				source.Play();
			}
		}
	}
}
