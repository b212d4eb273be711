// Stand-in for the Soomla store's purchase types: a market product id and its price.
namespace Soomla.Store
{
	public abstract class PurchaseType
	{
	}

	public class MarketItem
	{
		public string ProductId;
		public double Price;

		public MarketItem(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price)
		{
			MarketItem = new MarketItem(productId, price);
		}
	}
}
