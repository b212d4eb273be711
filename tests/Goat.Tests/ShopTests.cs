/*
 * Drives the game through scripted UI commands to test the store: upgrades bought with gold
 * records, paid record packs and a paid minigame skip. Each test starts a game with Game.Start,
 * clicks and waits through Game.Do, then reads the "show" dump, named texts and PlayerData. Store
 * purchases come back cancelled until a test sets TestPurchasesSucceed.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Starts as a returning player, opens the upgrades screen and returns its dump.
	/// </summary>
	static string Upgrades()
	{
		Game.Start(true);
		return Game.Do("send UpgradesButton OnClick", "wait 0.1", "show");
	}

	[Fact]
	public void BuyingAnUpgradeSpendsRecordsAndRaisesItsLevel()
	{
		Assert.Contains("Name: Shield level 1\nDesc: Blocks 1 hit.\nPrice: 250", Upgrades());
		// Buying shield level 1 for 250 leaves 750 - 250 = 500 records, and level 2 costs 500.
		string s = Game.Do("send Background OnClick", "wait 0.1", "show");
		Assert.Contains("Records: 500", s);
		Assert.Contains("Name: Shield level 2\nDesc: Blocks 1 hit.\nPrice: 500", s);
		Assert.Equal(1, PlayerData.GetPowerupLevel(Powerup.PowerupType.ShieldPowerup));
		Assert.Equal(500, PlayerData.SoftCurrency);
	}

	[Fact]
	public void UpgradesRefuseLockedItemsShortRecordsAndTheMaximumLevel()
	{
		Assert.Contains("Name: Platinum Records level 1\nDesc: Locked", Upgrades());
		// The locked item is refused, one upgrade spends 500 of 750, and the last click finds 250
		// too few.
		Game.Do("send Background#3 OnClick", "send Background OnClick", "send Background#2 OnClick", "send Background#2 OnClick", "wait 0.1");
		Assert.Equal(0, PlayerData.GetPowerupLevel(Powerup.PowerupType.PlatinumRecordsPowerup));
		Assert.Equal(1, PlayerData.GetPowerupLevel(Powerup.PowerupType.RagePowerup));
		Assert.Equal(250, PlayerData.SoftCurrency);
		Assert.Equal("Not enough gold records.", Game.Text("PopUpText"));
		Game.Do("send CloseStore OnClick");
		Assert.NotNull(Commands.Find("Store"));
		Game.Do("send YesButton OnClick", "wait 0.1");
		Assert.True(Commands.Find("RecordPacks") != null && Commands.Find("Upgrades") == null);
		Game.Do("send CloseStore OnClick");
		Assert.Null(Commands.Find("Store"));
		StoreInventory.TestPurchasesSucceed = true;
		Game.Do("send RecordsButton OnClick", "wait 0.1", "send Background#5 OnClick", "send ShowUpgrades OnClick", "wait 0.1");
		// Five shield purchases reach level 5, costing 7500 in total.
		for (int i = 0; i < 5; i++) Game.Do("send Background OnClick");
		Assert.Equal(5, PlayerData.GetPowerupLevel(Powerup.PowerupType.ShieldPowerup));
		Assert.Equal(15250 - 7500, PlayerData.SoftCurrency);
		Assert.Equal("MAX", Game.Text("Price"));
	}

	[Fact]
	public void RecordPacksArriveOnlyWhenTheStorePays()
	{
		Game.Start(true);
		// Before TestPurchasesSucceed is set, the pack purchase is cancelled and the balance stays
		// 750.
		Game.Do("send RecordsButton OnClick", "wait 0.1", "send Background#2 OnClick");
		Assert.Equal("The purchase was cancelled.", Game.Text("IAPPopUpText"));
		Assert.Equal(750, PlayerData.SoftCurrency);
		Assert.Null(Commands.Find("IAPLoading"));
		StoreInventory.TestPurchasesSucceed = true;
		Game.Do("send CloseIAPPopUp OnClick", "send Background#2 OnClick", "wait 0.1");
		// The paid pack adds 2500: 750 + 2500 = 3250.
		Assert.Equal(3250, PlayerData.SoftCurrency);
		Assert.Contains("Records: 3250", Game.Do("show"));
		Assert.Null(Commands.Find("IAPPopUp"));
	}

	[Fact]
	public void PaidSkipOfAFailedMinigameCompletesTheGoal()
	{
		Game.Start(true);
		// Plays into the farm minigame until it fails, then tries the paid skip.
		Game.Do("send PlayButton OnClick", "wait 0.1", "send PlayLevel OnClick", "wait 0.6", "send SkipCutscene OnClick", "wait 10",
			"touch RamButton 900 300", "release RamButton 900 300", "wait 0.1", "hit Portal", "wait 10", "hit FinishLine", "wait 2", "send SkipButton OnClick");
		Assert.Equal("The purchase was cancelled.", Game.Text("IAPPopUpText"));
		Assert.Equal("FarmMinigame", Application.loadedLevelName);
		StoreInventory.TestPurchasesSucceed = true;
		Game.Do("send CloseIAPPopUp OnClick", "send SkipButton OnClick", "wait 6");
		Assert.Equal("SceneSelect", Application.loadedLevelName);
		Assert.Equal(2, CampaignManager.GetInstance().GetEnvironmentByID(0).CurrentGoal.ID);
		// Restarts with the saved data path, so the next check sees progress kept across restarts.
		Game.Start(true, Application.persistentDataPath);
		Assert.Contains("Name: Platinum Records level 1\nDesc: Records turn platinum", Game.Do("send UpgradesButton OnClick", "wait 0.1", "show"));
	}
}
