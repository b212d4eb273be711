// Stand-in for the Soomla store's StoreInventory: balances kept in PlayerPrefs; there is no market here,
// so every market purchase ends cancelled unless a test sets TestPurchasesSucceed.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		public static bool TestPurchasesSucceed;

		public static int GetItemBalance(string itemId)
		{
			// Any item ID has a balance, 0 if never set; Soomla throws
			// VirtualItemNotFoundException for unknown IDs.
			return PlayerPrefs.GetInt("soomla.balance." + itemId, 0);
		}

		public static void GiveItem(string itemId, int amount)
		{
			VirtualCurrencyPack pack = StoreInfo.GetItemByItemId(itemId) as VirtualCurrencyPack;
			if (pack != null)
			{
				GiveItem(pack.CurrencyItemId, amount * pack.CurrencyAmount);
				return;
			}
			PlayerPrefs.SetInt("soomla.balance." + itemId, Mathf.Max(0, GetItemBalance(itemId) + amount));
			PlayerPrefs.Save();
		}

		public static void TakeItem(string itemId, int amount)
		{
			GiveItem(itemId, -amount);
		}

		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = StoreInfo.GetItemByItemId(itemId) as PurchasableVirtualItem;
			if (item == null || !(item.PurchaseType is PurchaseWithMarket))
			{
				StoreEvents.OnUnexpectedErrorInStore("no market item " + itemId);
				return;
			}
			if (!TestPurchasesSucceed)
			{
				Debug.Log("Store: no market here, purchase of " + itemId + " cancelled");
				StoreEvents.OnMarketPurchaseCancelled(item);
				return;
			}
			GiveItem(itemId, 1);
			StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
		}
	}
}
