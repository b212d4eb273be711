/*
 * Asks the music panel to buy the song named after this GameObject.
 */
using UnityEngine;

public class SongButton : MonoBehaviour {
	public MusicPanel musicPanel;


	public void AttemptBuySong() {
		musicPanel.BuySong(name);
	}
}
