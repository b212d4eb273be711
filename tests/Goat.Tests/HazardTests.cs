/*
 * Plays the first farm level and checks how the goat meets each hazard (crates, fences, spikes,
 * danger blocks, pits, smoke, enemies, thrown objects and swooping birds), with or without a ram,
 * rage or a shield. Play starts fresh. Launch runs any setup commands, opens the level list,
 * launches the level, waits out loading and skips the cutscene. Counts of active objects taken
 * before and after a hit show what was destroyed. The records balance in PlayerData.SoftCurrency
 * shows what a hit cost.
 */
using System;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class HazardTests
{
	/// <summary>
	/// Looked up afresh on each use, so it fails the test if the goat is not active.
	/// </summary>
	static GoatControls Goat { get { return Game.Get<GoatControls>("Goat"); } }
	/// <summary>
	/// Counts only objects that are active in the hierarchy, so a destroyed or hidden object lowers
	/// the count.
	/// </summary>
	static int ActiveCount(string name) { return Engine.Objects.Count(g => g.name == name && g.activeInHierarchy); }
	static float PositionX(string name) { return Commands.Find(name).transform.position.x; }

	static void Play(params string[] before)
	{
		Game.Start(true);
		Launch(before);
	}

	static void Launch(params string[] before)
	{
		Game.Do(before);
		Game.Do("send PlayButton OnClick", "wait 0.1", "send LevelItem(Clone) LaunchScene", "wait 3", "send SkipCutscene OnClick", "wait 1");
	}

	/// <summary>
	/// Opens the upgrades screen and clicks the first upgrade entry n times; with n = 0 it only
	/// opens the screen.
	/// </summary>
	static string[] Upgrades(int n)
	{
		return new[] { "send UpgradesButton OnClick", "wait 0.1" }.Concat(Enumerable.Repeat("send Background OnClick", n)).ToArray();
	}

	static void Until(Func<bool> done)
	{
		// Polls in 0.1 s steps for at most 600 steps, which is 60 s of game time, then asserts
		// that the condition actually came true.
		for (int i = 0; i < 600 && !done(); i++) Game.Do("wait 0.1");
		Assert.True(done());
	}

	[Fact]
	public void RamBreaksTheCrateAShieldTakesTheHitElseTheGoatTumblesAndLosesRecords()
	{
		Play();
		int crates = ActiveCount("Crate"), fences = ActiveCount("Fence");
		// A tap on the ram button followed by a crate hit breaks the crate.
		Game.Do("touch RamButton 900 300", "release RamButton 900 300", "wait 0.1", "hit Crate", "wait 0.1");
		Assert.Equal(crates - 1, ActiveCount("Crate"));
		// After 2 s the ram is over, so the shield breaks the second crate and is used up. The
		// balance of 750 shows that neither hit cost records.
		Game.Do("wait 2", "hit ShieldPowerup", "hit Crate", "wait 0.1");
		Assert.Equal(crates - 2, ActiveCount("Crate"));
		Assert.False(Goat.shieldEffect.activeSelf);
		Assert.Equal(750, PlayerData.SoftCurrency);
		int coins = ActiveCount("Coin(Clone)");
		// With no ram and no shield the fence stays and the goat drops 5 records as coins. The
		// results then show 750 - 5 = 745.
		Game.Do("hit Fence", "wait 0.1");
		Assert.Equal(coins + 5, ActiveCount("Coin(Clone)"));
		Assert.Equal(fences, ActiveCount("Fence"));
		Assert.Contains("Records: 745", Game.Do("wait 1", "show"));
	}

	[Fact]
	public void UnrammedCrateBlocksRageSmashesAndSpikesKillEvenARam()
	{
		Play();
		int crates = ActiveCount("Crate"), fences = ActiveCount("Fence");
		// An unrammed crate stays, and for the next half second it holds the goat in place.
		Game.Do("hit Crate", "wait 0.1");
		Assert.Equal(crates, ActiveCount("Crate"));
		float x = Goat.transform.position.x;
		Game.Do("wait 0.5");
		Assert.Equal(x, Goat.transform.position.x);
		Game.Do("hit Ground 0 1", "wait 0.1");
		Assert.True(Goat.rigidbody2D.velocity.y > 0);
		// Once it leaves the crate and the ground, the goat breaks a fence under rage at no cost.
		Game.Do("leave Crate", "leave Ground", "hit RagePowerup", "hit Fence", "wait 0.1");
		Assert.Equal(fences - 1, ActiveCount("Fence"));
		Assert.Equal(750, PlayerData.SoftCurrency);
		// After 6 s rage is over. Spikes kill the goat even while it rams, and the death costs 15
		// records (750 to 735).
		Game.Do("wait 6", "touch RamButton 900 300", "release RamButton 900 300", "wait 0.1", "hit Spikes", "wait 0.1");
		Assert.Equal(GoatControls.GoatState.Dead, GoatControls.goatState);
		Assert.Equal(735, PlayerData.SoftCurrency);
	}

	[Theory]
	[InlineData("DangerBlock", "735")]
	[InlineData("Pit", "750")]
	public void DangerAndPitKillAndTheResultsShow(string danger, string records)
	{
		Play();
		Game.Do("hit " + danger, "wait 1");
		Assert.Equal(GoatControls.GoatState.Dead, GoatControls.goatState);
		// One second after the death the results are not yet shown; they appear after the next
		// wait.
		Assert.Null(Commands.Find("Results"));
		Game.Do("wait 1");
		Assert.Equal(records, Game.Text("TotalRecords"));
	}

	// the goat stays in the danger for a few physics steps after the shield took it
	[Theory]
	[InlineData("BlackSmoke", 0, false)]
	[InlineData("BlackSmoke", 1, true)]
	[InlineData("DangerBlock", 2, true)]
	public void AShieldTakesSmokeFromLevelOneAndLavaFromLevelTwoWhileTheGoatStaysInIt(string danger, int upgrades, bool saved)
	{
		// The upgrade count sets the shield level. With no upgrade, smoke kills through the
		// shield; one upgrade lets the shield take smoke; the danger block needs two.
		Play(Upgrades(upgrades));
		Game.Do("hit Record", "hit Record");
		float x = PositionX("BlackSmoke");
		int records = PlayerData.SoftCurrency;
		Game.Do("hit ShieldPowerup", "wait 0.1", "hit " + danger, "wait 0.1", "leave " + danger);
		// When the goat is saved it is alive, its records are unchanged and its shield is used up.
		// A smoke cloud that the shield took is pushed more than 4 units back.
		Assert.Equal(saved, GoatControls.goatState != GoatControls.GoatState.Dead);
		Assert.Equal(saved, PlayerData.SoftCurrency == records);
		Assert.Equal(saved && danger == "BlackSmoke", PositionX("BlackSmoke") < x - 4);
		Assert.Equal(!saved, Goat.shieldEffect.activeSelf);
	}

	[Fact]
	public void AShieldFromLevelThreeBreaksACrateAndStays()
	{
		Game.Start(true);
		// Purchases succeed, so the records pack bought first pays for the three upgrade levels
		// after it.
		StoreInventory.TestPurchasesSucceed = true;
		Launch(new[] { "send RecordsButton OnClick", "wait 0.1", "send Background#2 OnClick" }.Concat(Upgrades(3)).ToArray());
		int crates = ActiveCount("Crate");
		Game.Do("hit ShieldPowerup", "hit Crate", "wait 0.1");
		Assert.Equal(crates - 1, ActiveCount("Crate"));
		Assert.True(Goat.HasShield());
	}

	[Fact]
	public void EnemiesHurtUnlessRammedSwoopersGrabAndThrowersThrow()
	{
		Play();
		int throwers = ActiveCount("Thrower");
		// An unrammed thrower stuns the goat and costs 5 records.
		Game.Do("hit Thrower", "wait 0.1");
		Assert.Equal(GoatControls.GoatState.Stunned, GoatControls.goatState);
		Assert.Equal(745, PlayerData.SoftCurrency);
		// When the stun is over, a ram removes the thrower.
		Game.Do("wait 3", "touch RamButton 900 300", "release RamButton 900 300", "wait 0.1", "hit Thrower", "wait 0.1");
		Assert.Equal(throwers - 1, ActiveCount("Thrower"));
		// Waits for a goo to be thrown; hitting it slows the goat below its base speed.
		Until(() => ActiveCount("Goo(Clone)") > 0);
		Game.Do("hit Goo(Clone)", "wait 1");
		Assert.True(Goat.GetCurrentSpeed() < Goat.speed);
		// Runs on until the goat is within 2 units of the seagull.
		Until(() => Goat.transform.position.x > PositionX("Seagull") - 2);
		Game.Do("hit Seagull", "wait 0.1");
		Assert.True(Goat.IsGrabbed());
		// Seagull2's height is taken while the goat is held. One second later the goat is free and
		// Seagull2 is more than 2 units higher.
		float y = Commands.Find("Seagull2").transform.position.y;
		Game.Do("wait 1");
		Assert.False(Goat.IsGrabbed());
		Assert.True(Commands.Find("Seagull2").transform.position.y > y + 2);
		// A thrown pot kills the goat outright.
		Until(() => ActiveCount("Pot(Clone)") > 0);
		Game.Do("hit Pot(Clone)", "wait 0.1");
		Assert.Equal(GoatControls.GoatState.Dead, GoatControls.goatState);
	}

	[Fact]
	public void ASwooperThatCarriesTheGoatOffTheScreenLetsItGo()
	{
		Play();
		// the first seagull is still ahead, off the screen: it takes the goat and is gone
		int seagulls = ActiveCount("Seagull");
		Game.Do("hit Seagull", "wait 0.1");
		Assert.Equal(seagulls - 1, ActiveCount("Seagull"));
		// The goat comes out unharmed and Ready.
		Assert.Equal(GoatControls.GoatState.Ready, GoatControls.goatState);
	}

	[Fact]
	public void AShieldTakesAnEnemyOrAPot()
	{
		Play();
		int throwers = ActiveCount("Thrower");
		// The shield takes an unrammed thrower, which is removed, and the shield is used up.
		Game.Do("hit ShieldPowerup", "hit Thrower", "wait 0.1");
		Assert.Equal(throwers - 1, ActiveCount("Thrower"));
		Assert.False(Goat.HasShield());
		// A new shield while ramming is used up by the pot, leaving the goat Ready with all 750
		// records.
		Game.Do("hit ShieldPowerup", "touch RamButton 900 300", "release RamButton 900 300");
		Until(() => ActiveCount("Pot(Clone)") > 0);
		Game.Do("hit Pot(Clone)", "wait 0.1");
		Assert.False(Goat.HasShield());
		Assert.Equal(GoatControls.GoatState.Ready, GoatControls.goatState);
		Assert.Equal(750, PlayerData.SoftCurrency);
	}
}
