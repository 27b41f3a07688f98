/*
 * Tests cover the coin store script and the iTween mover. NewStore clears the store's static
 * events by reflection, seeds the Coins preference to 500 and steps once so the script's Start
 * runs. One test checks that a button purchase ends in the cancel event with the balance
 * unchanged. Another raises the market purchase event by hand and checks the balance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Soomla.Store;
using Soomla.Store.IAP;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StoreTests
	{
		// The store's events are static: start each test with none subscribed.
		static FieldInfo EventField(string name) =>
			typeof(StoreEvents).GetField(name, BindingFlags.Static | BindingFlags.NonPublic);

		static SoomlaStoreScript NewStore()
		{
			// The events are read as non-public static fields and nulled, which drops any handlers
			// that earlier tests attached.
			foreach (string e in new[] { "OnSoomlaStoreInitialized", "OnCurrencyBalanceChanged", "OnMarketPurchase", "OnMarketPurchaseCancelled" })
				EventField(e).SetValue(null, null);
			// 500 is the baseline for the assertions: a cancelled purchase leaves "500", and a
			// paid pack gives 500 + 1000 = "1500".
			PlayerPrefs.SetString("Coins", "500");
			SoomlaStoreScript store = new GameObject("Store").AddComponent<SoomlaStoreScript>();
			Engine.Step(0.02f); // Start: subscribes and initializes the store
			return store;
		}

		[Fact]
		public void A_purchase_is_answered_unpaid()
		{
			SoomlaStoreScript store = NewStore();
			PurchasableVirtualItem cancelled = null;
			StoreEvents.OnMarketPurchaseCancelled += pvi => cancelled = pvi;
			store.onAdButtonClick();
			Engine.Step(0.02f);
			Assert.Equal(MyIStoreAssets.THOUSAND_COINS_PACK_ITEM_ID, cancelled?.ItemId);
			Assert.Equal("500", PlayerPrefs.GetString("Coins"));
		}

		[Fact]
		public void A_paid_purchase_adds_1000_coins()
		{
			NewStore();
			// Only a test can pay: it raises the market's purchase event itself.
			var paid = (Delegate)EventField("OnMarketPurchase").GetValue(null);
			// DynamicInvoke passes the first pack, an empty payload string and an empty extras
			// dictionary; if the arguments don't fit the event's delegate signature, it throws.
			paid.DynamicInvoke(SoomlaStoreScript.Packs[0], "", new Dictionary<string, string>());
			Assert.Equal("1500", PlayerPrefs.GetString("Coins"));
		}

		[Fact]
		public void MoveTo_reaches_its_target()
		{
			GameObject popup = new GameObject("Popup");
			popup.transform.position = new Vector3(10, 2000, 0);
			iTween.MoveTo(popup, iTween.Hash("y", 300, "easetype", "spring", "time", 1.2));
			Engine.Step(0.6f);
			// Halfway through the 1.2 s tween, y must lie strictly between the target of 300 and
			// the start of 2000; the 0.1 margins exclude both ends.
			Assert.InRange(popup.transform.position.y, 300.1f, 1999.9f);
			// Five further 0.2 s steps bring the total to 1.6 s, past the 1.2 s duration, so y
			// settles exactly on 300; x stays 10 because only y is in the hash.
			for (int i = 0; i < 5; i++) Engine.Step(0.2f);
			Assert.Equal(300f, popup.transform.position.y);
			Assert.Equal(10f, popup.transform.position.x);
		}
	}
}
