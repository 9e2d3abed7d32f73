/*
 * Defines the Soomla store catalog. It holds five lifetime goods, each a market purchase whose
 * product id is also its item id, and no currencies, packs or categories. Donate indexes GetGoods
 * by dropdown position, so the array order here decides which amount each option buys.
 */
using Soomla.Store;

namespace ConvertUser {
	public class StoreAssets : IStoreAssets {
		public const string CONTRIBUTION_1_LIFETIME_PRODUCT_ID = "contribution_1";
		public const string CONTRIBUTION_2_LIFETIME_PRODUCT_ID = "contribution_2";
		public const string CONTRIBUTION_3_LIFETIME_PRODUCT_ID = "contribution_3";
		public const string CONTRIBUTION_5_LIFETIME_PRODUCT_ID = "contribution_5";
		public const string CONTRIBUTION_10_LIFETIME_PRODUCT_ID = "contribution_10";

		/// <summary>
		/// A lifetime good is bought once, and Donate reads its balance to detect an earlier
		/// donation of the same amount.
		/// </summary>
		public static VirtualGood CONTRIBUTION_1_GOOD = new LifetimeVG (
			"$1 contribution", 
			"A contribution of $1.", 
			CONTRIBUTION_1_LIFETIME_PRODUCT_ID, 
			new PurchaseWithMarket(CONTRIBUTION_1_LIFETIME_PRODUCT_ID, 0.99));
		
		public static VirtualGood CONTRIBUTION_2_GOOD = new LifetimeVG (
			"$2 contribution", 
			"A contribution of $2.", 
			CONTRIBUTION_2_LIFETIME_PRODUCT_ID, 
			new PurchaseWithMarket(CONTRIBUTION_2_LIFETIME_PRODUCT_ID, 1.99));
		
		public static VirtualGood CONTRIBUTION_3_GOOD = new LifetimeVG (
			"$3 contribution", 
			"A contribution of $3.", 
			CONTRIBUTION_3_LIFETIME_PRODUCT_ID, 
			new PurchaseWithMarket(CONTRIBUTION_3_LIFETIME_PRODUCT_ID, 2.99));
		
		public static VirtualGood CONTRIBUTION_5_GOOD = new LifetimeVG (
			"$5 contribution", 
			"A contribution of $5.", 
			CONTRIBUTION_5_LIFETIME_PRODUCT_ID, 
			new PurchaseWithMarket(CONTRIBUTION_5_LIFETIME_PRODUCT_ID, 4.99));
		
		public static VirtualGood CONTRIBUTION_10_GOOD = new LifetimeVG (
			"$10 contribution", 
			"A contribution of $10.", 
			CONTRIBUTION_10_LIFETIME_PRODUCT_ID, 
			new PurchaseWithMarket(CONTRIBUTION_10_LIFETIME_PRODUCT_ID, 9.99));

		public int GetVersion() {
			return 1;
		}
		
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[] {};
		}
		
		/// <summary>
		/// Returns a new array on each call, ordered by amount: index 0 is $1 and index 4 is $10.
		/// </summary>
		public VirtualGood[] GetGoods() {
			return new VirtualGood[] {CONTRIBUTION_1_GOOD, CONTRIBUTION_2_GOOD, CONTRIBUTION_3_GOOD, CONTRIBUTION_5_GOOD, CONTRIBUTION_10_GOOD};
		}
		
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[] {};
		}
		
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[] {};
		}
	}
}
