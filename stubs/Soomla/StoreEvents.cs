// Stand-in for the Soomla store's StoreEvents: what the store reports about purchases.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action<string> OnUnexpectedErrorInStore = delegate { };
	}
}
