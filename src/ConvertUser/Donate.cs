/*
 * Runs a donation panel. The dropdown choice maps to a store good: StartPurchase either shows an
 * already-donated note or starts a market buy, and ZeroPurchase skips the store. Handlers
 * subscribed in Start show the acknowledgment on success, or Reset the panel on cancel or error.
 * Each outcome is logged to Google Analytics, and every enable restores the initial layout.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using Soomla.Store;

namespace ConvertUser {
	public class Donate : MonoBehaviour {

		public GameObject donateButton;
		public GameObject doneButton;
		public GameObject loading;

		public Dropdown amountDropdown;

		public Text acknowledgmentText;
		
		public string positiveDonationText = "Thank you. This means a lot.";
		public string zeroDonationText = "That's okay! There's another way you can help...";
		public string alreadyDonatedText = "You've already contributed this amount. Thank you!";

		public void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
			acknowledgmentText.text = positiveDonationText;

			GoogleAnalyticsV3.instance.LogEvent("ConvertUser", "PurchaseSucessful", pvi.ItemId, 1);
		
			PurchaseComplete();
		}
		
		public void OnMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
			GoogleAnalyticsV3.instance.LogEvent("ConvertUser", "PurchaseCancelled", pvi.ItemId, 1);

			Reset();
		}
		
		public void OnUnexpectedStoreError(int errorCode) {
			GoogleAnalyticsV3.instance.LogEvent("ConvertUser", "PurchaseError", errorCode.ToString(), 1);

			Reset();
		}

		public void StartPurchase(string item) {
			loading.SetActive (true);
			amountDropdown.gameObject.SetActive (false);
			donateButton.SetActive (false);
			
			// The goods are lifetime items, so a balance above zero means this amount was bought
			// before, and the market buy is skipped.
			int quantityOwned = StoreInventory.GetItemBalance(item);

			if (quantityOwned > 0) {
				AlreadyPurchased ();
				return;
			}
			
			// The result arrives later through the store events subscribed in Start, so loading
			// stays visible until a handler runs.
			StoreInventory.BuyItem (item);

			GoogleAnalyticsV3.instance.LogEvent("ConvertUser", "PurchaseStart", item, 1);
		}

		
		/// <summary>
		/// Shared ending for the success, already-donated and zero paths; each caller sets
		/// acknowledgmentText before calling.
		/// </summary>
		public void PurchaseComplete() {
			loading.SetActive(false);
			acknowledgmentText.gameObject.SetActive(true);
			doneButton.SetActive (true);
		}

		public void AlreadyPurchased() {
			acknowledgmentText.text = alreadyDonatedText;
			PurchaseComplete ();
		}

		public void ZeroPurchase() {
			GoogleAnalyticsV3.instance.LogEvent("ConvertUser", "PurchaseZero", string.Empty, 1);

			loading.SetActive (true);
			amountDropdown.gameObject.SetActive (false);
			donateButton.SetActive (false);

			acknowledgmentText.text = zeroDonationText;

			PurchaseComplete ();
		}

		public void OnDonateButtonClick() {
			// Option 0 means no donation, and option n buys goods[n-1]: a value of 3 gives index
			// 2, the $3 good. The dropdown options must follow GetGoods order.
			int index = amountDropdown.value - 1;
			
			if (index > -1) {
				VirtualGood[] goods = new StoreAssets ().GetGoods ();
				VirtualGood good = goods [index];

				string item = good.ItemId;
				StartPurchase (item);
			} else {
				ZeroPurchase ();
			}
		}

		public void OnDisable() {
			donateButton.SetActive (true);
			doneButton.SetActive (false);
		}

		private void Reset() {
			amountDropdown.gameObject.SetActive (true);
			donateButton.SetActive (true);
			loading.SetActive (false);
			acknowledgmentText.gameObject.SetActive (false);
			doneButton.SetActive (false);
		}

		private void Start() {
			// Subscribed once here, while Reset runs on every enable.
			StoreEvents.OnMarketPurchase += OnMarketPurchase;
			StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
			StoreEvents.OnUnexpectedStoreError += OnUnexpectedStoreError;
		}

		private void OnEnable() {
			Reset ();
		}
	}
}
