// Stands in for the in-app store library (namespace Soomla.Store) that SoomlaStoreScript uses.
// There is no billing service here: every purchase is answered unpaid and ends in
// OnMarketPurchaseCancelled, delivered on the main thread at the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public class VirtualCurrency {
		public string ItemId { get; }
		public VirtualCurrency(string itemId) { ItemId = itemId; }
	}

	public class PurchasableVirtualItem {
		public string ItemId { get; }
		public double MarketPrice { get; }
		public PurchasableVirtualItem(string itemId, double marketPrice) { ItemId = itemId; MarketPrice = marketPrice; }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem {
		public int CurrencyAmount { get; }
		public string CurrencyItemId { get; }
		public VirtualCurrencyPack(string itemId, int currencyAmount, string currencyItemId, double marketPrice)
			: base(itemId, marketPrice) { CurrencyAmount = currencyAmount; CurrencyItemId = currencyItemId; }
	}

	public interface IStoreAssets {
		VirtualCurrencyPack[] GetCurrencyPacks();
	}

	public static class StoreEvents {
#pragma warning disable CS0067 // never raised here: the stand-in never takes a payment
		public static event Action OnSoomlaStoreInitialized;
		public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
#pragma warning restore CS0067
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;

		internal static void Initialized() { OnSoomlaStoreInitialized?.Invoke(); }
		internal static void PurchaseCancelled(PurchasableVirtualItem item) { OnMarketPurchaseCancelled?.Invoke(item); }
	}

	public static class StoreInfo {
		public static List<VirtualCurrencyPack> CurrencyPacks { get; internal set; } = new List<VirtualCurrencyPack>();
	}

	public static class SoomlaStore {
		public static void Initialize(IStoreAssets assets) {
			StoreInfo.CurrencyPacks = new List<VirtualCurrencyPack>(assets.GetCurrencyPacks());
			StoreEvents.Initialized();
		}
	}

	public static class StoreInventory {
		public static void BuyItem(string itemId) {
			// Only currency packs are searched, and an unknown id throws KeyNotFoundException,
			// where the library throws its own VirtualItemNotFoundException.
			PurchasableVirtualItem item = StoreInfo.CurrencyPacks.Find(p => p.ItemId == itemId);
			if (item == null) throw new KeyNotFoundException("No store item with id " + itemId);
			// The billing service answers unpaid, later, as a market would.
			Engine.Post(() => StoreEvents.PurchaseCancelled(item));
		}
	}
}
