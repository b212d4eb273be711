/*
 * Checks powerups in the first farm level. Each powerup shows its effect object, and a timed one
 * with a caption darkens the level's tint until it ends. Locked upgrades cannot be bought, and
 * purchases are saved. Records move, scatter as coins when lost and come back when picked up;
 * Platinum changes how many a pickup counts and Shades pull them in. Play starts fresh and skips
 * the intro cutscene; Tint reads the colour of the object named Tint.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PowerupTests
{
	static GoatControls Goat { get { return Game.Get<GoatControls>("Goat"); } }
	static Color Tint { get { return Commands.Find("Tint").renderer.material.color; } }

	static void Play()
	{
		Game.Start(true);
		Game.Do("send PlayButton OnClick", "wait 0.1", "send LevelItem(Clone) LaunchScene", "wait 3", "send SkipCutscene OnClick", "wait 1");
	}

	/// <summary>
	/// Each row gives the pickup, its effect object, the caption (null when none is shown) and its
	/// duration in seconds. The shield's 0 means it stays until it is used.
	/// </summary>
	[Theory]
	[InlineData("ShieldPowerup", "ShieldEffect", "Shield", 0)]
	[InlineData("RagePowerup", "PUPRage", "Rage", 5)]
	[InlineData("PlatinumRecordsPowerup", "PUPPlatinum", "Platinum Records", 6)]
	[InlineData("GuitarRiffPowerup", "PUPRiff", null, 4)]
	[InlineData("GuitarSpinPowerup", "PUPSpin", "Guitar Spin", 4)]
	[InlineData("ShadesPowerup", "PUPShades", "Cool Shades", 6)]
	public void APowerupShowsItsEffectAndItsMoonDarkensTheLevelTillItEnds(string powerup, string effect, string moon, int seconds)
	{
		Play();
		Color light = Tint;
		Game.Do("hit " + powerup, "wait 0.8");
		Assert.NotNull(Commands.Find(effect));
		Assert.Equal(moon, Commands.Find("PowerupName") == null ? null : Game.Text("PowerupName"));
		// The tint counts as darkened when its green falls below half the starting value.
		Assert.Equal(moon != null && seconds > 0, Tint.g < light.g / 2);
		Game.Do("wait " + seconds);
		// After the duration, only the shield still has its effect and moon, and the tint is back
		// to its starting colour.
		Assert.Equal(seconds == 0, Commands.Find(effect) != null);
		Assert.Equal(seconds == 0, Commands.Find("Moon") != null);
		Assert.Equal(light, Tint);
	}

	[Fact]
	public void LockedPowerupsCannotBeUpgraded()
	{
		Game.Start(true);
		string shop = Game.Do("send UpgradesButton OnClick", "wait 0.1", "show");
		// Four entries are locked at the start, Platinum Records among them.
		Assert.Equal(4, Regex.Matches(shop, "Desc: Locked").Count);
		Assert.Contains("Name: Platinum Records level 1\nDesc: Locked", shop);
		// The locked third entry buys nothing and the second is bought, leaving 500. The save then
		// holds level 1 for ID 1 and level 0 for ID 2.
		Game.Do("send Background#3 OnClick", "send Background#2 OnClick", "wait 0.1");
		Assert.Equal(500, PlayerData.SoftCurrency);
		string saved = File.ReadAllText(Application.persistentDataPath + "/playerData.xml");
		Assert.Contains("<PowerupLevel ID=\"1\" Level=\"1\" />", saved);
		Assert.Contains("<PowerupLevel ID=\"2\" Level=\"0\" />", saved);
	}

	[Fact]
	public void RecordsCountLostOnesScatterAndComeBackPlatinumCountsThreeShadesPull()
	{
		Play();
		Game.Do("wait 3");
		Transform record = Commands.Find("Record").transform;
		float x = record.position.x;
		// Three seconds in, the next record is under 6 units ahead, and without shades it stays
		// still.
		Assert.True(x - Goat.transform.position.x < 6);
		Game.Do("wait 0.3");
		Assert.Equal(x, record.position.x);
		Game.Do("hit ShadesPowerup", "wait 0.3");
		Assert.True(record.position.x < x);
		Game.Do("hit Record", "wait 1");
		// One record is picked up: 750 becomes 751.
		Assert.Equal("751", Game.Text("Records"));
		Game.Do("hit Fence", "wait 1");
		Assert.Equal(5, Engine.Objects.Count(g => g.name == "Coin(Clone)" && g.activeSelf));
		// The fence left 751 - 5 = 746. One coin back makes 747, and a record under Platinum adds
		// three, reaching 750 and leaving four coins.
		Game.Do("hit Coin(Clone)", "wait 0.1", "hit PlatinumRecordsPowerup", "hit Record", "wait 1");
		Assert.Equal(4, Engine.Objects.Count(g => g.name == "Coin(Clone)" && g.activeSelf));
		Assert.Equal(750, PlayerData.SoftCurrency);
		Assert.Equal("750", Game.Text("Records"));
		Game.Do("hit Pit", "wait 2");
		// The 5 matches the pickups above: 1 record, 1 coin and 3 from Platinum.
		Assert.Equal("5", Game.Text("RunRecords"));
	}
}
