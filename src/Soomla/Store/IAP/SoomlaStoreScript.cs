/*
 * Connects to the Soomla store: Start subscribes to store events and then initializes the store
 * with MyIStoreAssets. Once initialization is reported, the currency packs are cached for
 * onAdButtonClick, which buys the first pack. Each completed market purchase adds 1000 to a coin
 * count saved as a string in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using Soomla.Store.IAP;
using Soomla.Store;
using Soomla;

namespace Soomla.Store.IAP
{
	public class SoomlaStoreScript : MonoBehaviour {
        /// <summary>
        /// Stays null until onSoomlaStoreInitialized runs.
        /// </summary>
        public static List<VirtualCurrencyPack> Packs = null;
  
        // Use this for initialization
        void Start () {
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
			StoreEvents.OnMarketPurchase += onMarketPurchase;
			StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;

            SoomlaStore.Initialize(new MyIStoreAssets()); 
        }

        public void onSoomlaStoreInitialized(){
			Packs = StoreInfo.CurrencyPacks;
		}
		
		public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded){
		}
		
		/// <summary>
		/// Adds a flat 1000 whatever item was bought. It uses the string key Coins, which is
		/// separate from the int key coins that Player.SetScores updates, since PlayerPrefs keys
		/// are case-sensitive.
		/// </summary>
		public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
			string coi=PlayerPrefs.GetString("Coins");
			long  coins= long.Parse(coi);
			coins +=1000;
			PlayerPrefs.SetString("Coins",coins.ToString());
            PlayerPrefs.SetString("update_state_flag", "true");
            Debug.Log("END buy item successfully");
		}
		
		public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
            Debug.Log("END buy item Cancelled");
        }
		
		public void onAdButtonClick(){
			VirtualCurrencyPack pack = Packs[0];
			try{
				StoreInventory.BuyItem(pack.ItemId);
				
				Debug.Log("START buy item successfully");
			}
			catch (Exception e){
                Debug.Log("ERROR In buy item."+e.Message);
			}
		}
		
		// Update is called once per frame
		void Update () {
	
		}
	}
}
