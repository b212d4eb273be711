/*
 * Checks that player progress survives a restart on the same data folder, that opening a screen
 * and starting a level each log an analytics event, and that a recording must be stopped and
 * watched before the sharing window opens. Each test starts the game with Game.Start and drives it
 * with text commands. The first test passes the first run's data folder back into the second
 * Start, so the second run loads what the first one saved.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void PlayerDataIsWrittenAndReadBackOnTheNextStart()
	{
		Game.Start(true);
		// Start without a folder made a new one; it is read back here so the restart below can
		// reuse it.
		string dir = Application.persistentDataPath;
		Assert.True(File.Exists(Path.Combine(dir, "playerData.xml")));
		// progress that takes the whole farm to earn by play
		PlayerData.CurrentEnvironmentLevel = 1;
		PlayerData.AddStickerToCollection("Milton");
		// Opens the upgrades screen and buys the second entry. The restart then expects 500
		// records and rage at level 1, which shows that the purchase was saved.
		Game.Do("send UpgradesButton OnClick", "wait 0.1", "send Background#2 OnClick");
		Game.Start(true, dir);
		Assert.Equal(500, PlayerData.SoftCurrency);
		Assert.Equal(1, PlayerData.GetPowerupLevel(Powerup.PowerupType.RagePowerup));
		Assert.Equal(0, PlayerData.GetPowerupLevel(Powerup.PowerupType.ShieldPowerup));
		Assert.Contains("StickerName: Milton", Game.Do("send StickersButton OnClick", "show"));
		Assert.Contains("LevelName: The City\nLevelDesc: Reach the street gig", Game.Do("send PlayButton OnClick", "wait 0.1", "show"));
		Assert.Equal(3, PlayerData.ownedStickers.Count);
	}

	[Fact]
	public void ScreensAndLevelStartsLogTheirFlurryEvents()
	{
		Game.Start(true);
		Assert.Contains("Flurry event: Display_Band", Game.Out("send StickersButton OnClick"));
		Assert.Contains("Flurry event: A1Level1", Game.Out("send CloseStickers OnClick", "send PlayButton OnClick", "wait 0.1", "send PlayLevel OnClick", "wait 1"));
	}

	[Fact]
	public void RecordingIsStoppedThenWatchedBeforeSharing()
	{
		Game.Start(true);
		Game.Do("send PlayButton OnClick", "wait 0.1", "send PlayLevel OnClick", "wait 1", "send SkipCutscene OnClick", "wait 1", "send RecordButton OnClick");
		Assert.True(Everyplay.IsRecording());
		Assert.True(Commands.Find("RecordButton") == null && Commands.Find("StopButton") != null);
		Game.Do("send StopButton OnClick");
		Assert.NotNull(Commands.Find("RecordButton"));
		// a recording running at death is stopped for the results
		Game.Do("send RecordButton OnClick", "hit Pit", "wait 2");
		Assert.False(Everyplay.IsRecording());
		// Before the recording has been watched, the upload button prints no sharing message;
		// after watching, the same button does.
		Assert.DoesNotContain("sharing", Game.Out("send UploadButton OnClick"));
		Assert.Contains("Everyplay: would play the last recording", Game.Out("send WatchButton OnClick"));
		Assert.Contains("Everyplay: would show the sharing window", Game.Out("send UploadButton OnClick"));
	}
}
