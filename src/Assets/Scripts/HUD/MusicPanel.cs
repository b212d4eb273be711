/*
 * Fills the main-menu song grid at startup with one button per campaign song. When a button
 * reports a song ID back, it logs an artist click event and opens that song's purchase screen.
 */
using UnityEngine; 
using System.Collections.Generic;

public class MusicPanel : MonoBehaviour {

	public GameObject songPrefab;
	public UIGrid songContainer;

	// Use this for initialization
	void Start () {
		PopulateSongs();
	}
	void PopulateSongs()
	{
		List<Song> songs = CampaignManager.GetInstance().GetSongs();
		
		foreach(Song song in songs)
		{
			var songGo = NGUITools.AddChild(songContainer.gameObject, songPrefab);
			songGo.GetComponent<UILabel>().text = string.Format(Localization.Get("MAIN_MENU_SONG_TEXT"), song.SongName, song.ArtistName);
			// Naming the child by song ID ties each button to its song.
			songGo.name = song.ID;
			songGo.GetComponent<SongButton>().musicPanel = this;
			songContainer.Reposition();
		}
	}
	
	public void BuySong(string ID)
	{
		Song song = CampaignManager.GetInstance().GetSong(ID);
		// An unknown ID does nothing: no event and no purchase screen.
		if(song!=null)
		{
			if(!string.IsNullOrEmpty(song.ArtistName))
			{
				SDKS.TrackEvent("clicked_" + song.ArtistName + "_mainmenu");
			}
			
			GoatGameController.GetInstance().ShowSongPurchase(song);
		}
	}
}
