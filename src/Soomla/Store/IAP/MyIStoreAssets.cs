using Soomla.Store;

namespace Soomla.Store.IAP
{
	/// <summary>
	/// The game's store: one currency, coins, sold on the market in a pack of 1000
	/// (the amount that SoomlaStoreScript.onMarketPurchase credits).
	/// </summary>
	public class MyIStoreAssets : IStoreAssets {

		public const string COIN_CURRENCY_ITEM_ID = "coin_currency";
		public const string THOUSAND_COINS_PACK_ITEM_ID = "coins_1000";

		public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(COIN_CURRENCY_ITEM_ID);

		public static VirtualCurrencyPack THOUSAND_COINS_PACK =
			new VirtualCurrencyPack(THOUSAND_COINS_PACK_ITEM_ID, 1000, COIN_CURRENCY_ITEM_ID, 0.99);

		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[] { THOUSAND_COINS_PACK };
		}
	}
}
