/*
 * Checks where a new and a returning player first land; Game.Start(true) starts the returning
 * player.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void NewPlayerLandsInTheTutorialWithTheStartingRecords()
	{
		Game.Start();
		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Equal(750, PlayerData.SoftCurrency);
		Assert.Contains("Records: 750", Game.Do("show"));
	}

	[Fact]
	public void ReturningPlayerLandsInTheMainMenu()
	{
		Game.Start(true);
		Assert.Equal("SceneSelect", Application.loadedLevelName);
	}
}
