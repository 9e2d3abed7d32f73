// A plain stand-in for the Soomla store plug-in, a billing service that can't be had here. The market
// answers every purchase unpaid (cancelled); only a test's own call may set marketPays.
using System;
using System.Collections.Generic;

namespace Soomla.Store {
	public interface IStoreAssets {
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public class PurchasableVirtualItem {
		public string ItemId;
	}

	public class VirtualGood : PurchasableVirtualItem {
	}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG (string name, string description, string itemId, PurchaseWithMarket purchaseType) {
			ItemId = itemId;
		}
	}

	public class PurchaseWithMarket {
		public PurchaseWithMarket (string productId, double price) {
		}
	}

	public class VirtualCurrency {
	}

	public class VirtualCurrencyPack {
	}

	public class VirtualCategory {
	}

	public static class SoomlaStore {
		internal static VirtualGood[] goods = new VirtualGood[0];

		public static void Initialize (IStoreAssets assets) {
			goods = assets.GetGoods ();
		}
	}

	public static class StoreEvents {
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action<int> OnUnexpectedStoreError;
	}

	public static class StoreInventory {
		public static bool marketPays = false;
		static Dictionary<string, int> balances = new Dictionary<string, int> ();

		public static int GetItemBalance (string itemId) {
			return balances.GetValueOrDefault (itemId);
		}

		/// <summary>
		/// Gives the market's answer through StoreEvents; a paid good's balance becomes 1.
		/// </summary>
		public static void BuyItem (string itemId) {
			VirtualGood good = Array.Find (SoomlaStore.goods, g => g.ItemId == itemId);
			if (marketPays) {
				balances[itemId] = 1;
				StoreEvents.OnMarketPurchase?.Invoke (good, string.Empty, new Dictionary<string, string> ());
			} else {
				StoreEvents.OnMarketPurchaseCancelled?.Invoke (good);
			}
		}
	}
}
