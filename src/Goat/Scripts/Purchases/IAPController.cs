/*
 * Connects the Soomla store to the game's screens. A persistent object subscribes once to the
 * purchase, cancellation and error events, then starts the store with OurStoreAssets. PurchaseIAP
 * shows a loading indicator on the HUD or, if there is no HUD, the main menu, and asks the store
 * to buy. The event handlers later look that screen up by tag again, show a popup on cancel or
 * failure, and hide the indicator. The static helpers give, take and read the balance of the
 * gold-record currency.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using Soomla.Store;

public class IAPController : MonoBehaviour {

	/// <summary>
	/// Static, so the event subscription and store start happen once per run, even when a later
	/// scene adds another IAPController.
	/// </summary>
	static bool storeStarted;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		if(!storeStarted)
		{
			storeStarted = true;
			StoreEvents.OnMarketPurchase += OnMarketPurchase;
			StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
			StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;
			SoomlaStore.Initialize(new OurStoreAssets());
		}
	}

	public string GetMarketPrice(string productId)
	{
		PurchasableVirtualItem item = StoreInfo.GetItemByItemId(productId) as PurchasableVirtualItem;
		PurchaseWithMarket market = item != null ? item.PurchaseType as PurchaseWithMarket : null;
		// The price is formatted with two decimals and a dot whatever the device locale, so 1.5
		// gives "1.50". An unknown id, or an item not bought through the market, gives an empty
		// string.
		return market != null ? market.MarketItem.Price.ToString("0.00", CultureInfo.InvariantCulture) : "";
	}

	public void PurchaseIAP(string productId)
	{
		HUD hud = FindHUD();
		MainMenuController menu = FindMenu();
		// The HUD wins when both screens exist. PurchaseEnded checks in the same order.
		if(hud != null)
			hud.ShowIAPLoading();
		else if(menu != null)
			menu.ShowIAPLoading();
		StoreInventory.BuyItem(productId);
	}

	static void OnMarketPurchase(PurchasableVirtualItem item, string payload, Dictionary<string, string> extra)
	{
		if(item is VirtualCurrencyPack)
			PlayerData.UpdateSoftCurrency();
		HUD hud = FindHUD();
		if(item.ItemId == OurStoreAssets.SKIP_ID && hud != null)
			hud.SkipSuccessful();
		// A null text means success: hide the loading indicator without a popup.
		PurchaseEnded(null);
	}

	static void OnMarketPurchaseCancelled(PurchasableVirtualItem item)
	{
		PurchaseEnded(Localization.Get("IAP_CANCELLED"));
	}

	static void OnUnexpectedErrorInStore(string message)
	{
		Debug.Log("Store error: " + message);
		PurchaseEnded(Localization.Get("IAP_FAILED"));
	}

	static void PurchaseEnded(string popupText)
	{
		HUD hud = FindHUD();
		MainMenuController menu = FindMenu();
		if(hud != null)
		{
			if(popupText != null)
				hud.ShowIAPPoup(popupText);
			hud.HideIAPLoading();
		}else if(menu != null)
		{
			if(popupText != null)
				menu.ShowIAPPoup(popupText);
			menu.HideIAPLoading();
		}
	}

	static HUD FindHUD()
	{
		GameObject go = GameObject.FindGameObjectWithTag(Tags.HUD);
		return go != null ? go.GetComponent<HUD>() : null;
	}

	static MainMenuController FindMenu()
	{
		GameObject go = GameObject.FindGameObjectWithTag(Tags.MainMenuController);
		return go != null ? go.GetComponent<MainMenuController>() : null;
	}

	public static void AddCurrency(int amount)
	{
		StoreInventory.GiveItem(OurStoreAssets.GOLD_RECORD_CURRENCY_ITEM_ID, amount);
	}

	public static void SpendCurrency(int amount)
	{
		StoreInventory.TakeItem(OurStoreAssets.GOLD_RECORD_CURRENCY_ITEM_ID, amount);
	}

	public static int GetCurrencyBalance()
	{
		return StoreInventory.GetItemBalance(OurStoreAssets.GOLD_RECORD_CURRENCY_ITEM_ID);
	}
}
