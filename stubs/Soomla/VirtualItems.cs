// Stand-in for the Soomla store's virtual item types (Soomla is not here; nothing is sold).
using System.Collections.Generic;

namespace Soomla.Store
{
	/// <summary>
	/// Items here only hold their fields. Soomla's VirtualItem also gives, takes and resets
	/// balances.
	/// </summary>
	public abstract class VirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class NonConsumableItem : PurchasableVirtualItem
	{
		public NonConsumableItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCategory
	{
		public string Name;
		public List<string> GoodItemIds;

		public VirtualCategory(string name, List<string> goodItemIds)
		{
			Name = name;
			GoodItemIds = goodItemIds;
		}
	}
}
