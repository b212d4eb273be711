/*
 * Drives the main menu. Each button opens its panel and that panel's close button hides it again.
 * Option toggles persist across restarts. The level list shows goals and refuses locked levels.
 * The sticker book opens only owned stickers, and songs link out only when they have a link.
 * Restarts reuse the first start's data folder, so saved settings and progress are read back.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuButtonsOpenAndCloseTheirPanels()
	{
		Game.Start(true);
		// Each entry has the form opener:closer:panel. The panel must be found after opening and
		// gone after closing.
		foreach (string s in "OptionsButton:CloseOptions:Options RecordsButton:CloseStore:RecordPacks UpgradesButton:CloseStore:Upgrades HelpButton:CloseHelp:Help PlayButton:CloseLevelSelect:LevelSelect StickersButton:CloseStickers:Stickers MusicButton:CloseMusic:MusicWindow AboutButton:CloseAbout:About".Split(' '))
		{
			string[] p = s.Split(':');
			Game.Do("send " + p[0] + " OnClick");
			Assert.True(Commands.Find(p[2]) != null, p[2]);
			Game.Do("send " + p[1] + " OnClick");
			Assert.True(Commands.Find(p[2]) == null, p[2]);
		}
	}

	[Fact]
	public void SettingsTogglesAreEachSavedForTheNextStart()
	{
		// Null on the first pass gives a fresh folder, and later passes reuse it. Each toggle is
		// therefore flipped on a start that already holds the earlier ones.
		string dir = null;
		foreach (string t in new[] { "MusicToggle", "SFXToggle", "SwipeToggle" })
		{
			Game.Start(true, dir);
			dir = Application.persistentDataPath;
			Game.Do("send OptionsButton OnClick", "wait 0.1", "send " + t + " OnClick");
		}
		Assert.Equal("Swipe Mode", Game.Text("SwipeLabel"));
		Game.Start(true, dir);
		Game.Do("send OptionsButton OnClick", "wait 0.1");
		Assert.Equal("Swipe Mode", Game.Text("SwipeLabel"));
		Assert.True(Game.Get<UIToggle>("MusicToggle").value && Game.Get<UIToggle>("SFXToggle").value);
		// After the restart, music and SFX are off and swipe mode is on.
		Assert.False(PlayerData.MusicOn() || PlayerData.SFXOn() || !PlayerData.SwipeOn());
		// music switched on in a level's pause menu plays the level's song at its volume, switched off mutes it
		Game.Do("send CloseOptions OnClick", "send PlayButton OnClick", "wait 0.1", "send PlayLevel OnClick", "wait 1", "send SkipCutscene OnClick", "wait 1");
		AudioSource music = Game.Get<AudioSource>("Music");
		// With music off, the level's song still plays, but at volume 0.
		Assert.True(music.isPlaying && music.volume == 0);
		Game.Do("send PauseButton OnClick", "send MusicToggle OnClick", "send ResumeButton OnClick", "wait 0.1");
		Assert.True(music.isPlaying && music.volume == 1);
		Game.Do("send PauseButton OnClick", "send MusicToggle OnClick", "wait 0.1");
		Assert.Equal(0, music.volume);
	}

	[Fact]
	public void LevelListShowsGoalsAndLaunchesOnlyUnlockedThroughLoading()
	{
		Game.Start(true);
		string s = Game.Do("send PlayButton OnClick", "wait 0.1", "show");
		Assert.Contains("LevelName: The Farm\nLevelDesc: Reach the barn gig", s);
		Assert.Contains("LevelName: The City\nLevelDesc: LOCKED", s);
		// The locked second level does not launch, and the scene stays SceneSelect.
		Game.Do("send PlayLevel#2 OnClick", "wait 1");
		Assert.Equal("SceneSelect", Application.loadedLevelName);
		string seen = "";
		Game.Do("send PlayLevel OnClick");
		// Samples every 0.03 s so the short loading scene is caught. Each sample appends the
		// wait's reply, which ends in a newline, and then the scene name, so the match needs one
		// Loading sample directly followed by a Farm sample.
		for (int i = 0; i < 30; i++) seen += Game.Do("wait 0.03") + Application.loadedLevelName;
		Assert.Contains("\nLoading\nFarm", seen);
	}

	[Fact]
	public void OnlyOwnedStickersOpenTheirDescription()
	{
		Game.Start(true);
		string s = Game.Do("send StickersButton OnClick", "show");
		Assert.Contains("StickerName: Elwood", s);
		Assert.DoesNotContain("StickerName: Milton", s);
		// Milton is not owned, so clicking it opens no description.
		Game.Do("send Milton OnClick");
		Assert.Null(Commands.Find("StickerDescription"));
		Game.Do("send Elwood OnClick");
		Assert.Equal("Elwood, the goat with the guitar.", Game.Text("DescriptionText"));
	}

	[Fact]
	public void SongsWithABuyLinkOpenItOthersAreComingSoon()
	{
		Game.Start(true);
		string s = Game.Do("send MusicButton OnClick", "wait 0.1", "show");
		Assert.Contains("FarmSong: Barnyard Stomp by The Hay Bales", s);
		Assert.Contains("Application.OpenURL: would open https://example.com/songs/barnyard-stomp", Game.Out("send FarmSong OnClick"));
		Assert.DoesNotContain("OpenURL", Game.Out("send CitySong OnClick"));
		// City (its song has no link) as if the farm were done
		PlayerData.CurrentEnvironmentLevel = 1;
		// Dies in the City to reach the results screen, which shows that level's song label and
		// buy button.
		Game.Do("send CloseMusic OnClick", "send PlayButton OnClick", "wait 0.1", "send PlayLevel#2 OnClick", "wait 1", "send SkipCutscene OnClick", "wait 1", "hit Pit", "wait 2");
		Assert.Equal("Now playing: Concrete Hooves by Billy and the Kids. Coming soon.", Game.Text("SongLabel"));
		Assert.DoesNotContain("OpenURL", Game.Out("send BuySongButton OnClick"));
	}
}
