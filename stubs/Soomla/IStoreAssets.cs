// Stand-in for the Soomla store's IStoreAssets: what a game declares for sale.
namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
		NonConsumableItem[] GetNonConsumableItems();
	}
}
