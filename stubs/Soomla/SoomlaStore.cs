// Stand-in for the Soomla store's SoomlaStore and StoreInfo: start with the game's assets, find items by id.
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets assets)
		{
			StoreInfo.SetStoreAssets(assets);
		}
	}

	public static class StoreInfo
	{
		static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		public static void SetStoreAssets(IStoreAssets assets)
		{
			items.Clear();
			Add(assets.GetCurrencies());
			Add(assets.GetCurrencyPacks());
			Add(assets.GetGoods());
			Add(assets.GetNonConsumableItems());
		}

		static void Add(VirtualItem[] list)
		{
			foreach (VirtualItem i in list) items[i.ItemId] = i;
		}

		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem i;
			items.TryGetValue(itemId ?? "", out i);
			return i;
		}
	}
}
