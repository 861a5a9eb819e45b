using Soomla.Store;
using Soomla;

namespace Soomla.Store.Example {
	
	/**
	 * This class defines our game's economy, which includes virtual goods, virtual currency (of one
	 * type), some purchasable goods for the real market in the given platform's native format, and
	 * virtual currency packs.
	 */
	public class coinAssests : IStoreAssets {
		
		/// <summary>
		/// Every pack names this id as its currency, so changing it means changing every pack with
		/// it.
		/// </summary>
		public const string COIN_CURRENCY_ITEM_ID = "currency_coin";
		/// <summary>
		/// Each product id serves both as the item id and as the market product id, so it must
		/// match the product set up in the app store. The number in the id is thousands: coins_10
		/// grants 10,000 coins for 0.99. Prices rise by 1.00 per tier, up to 60,000 coins for 3.99.
		/// </summary>
		public const string COIN10_PACK_PRODUCT_ID = "coins_10";
		public const string COIN25_PACK_PRODUCT_ID = "coins_25";
		public const string COIN40_PACK_PRODUCT_ID = "coins_40";
		public const string COIN60_PACK_PRODUCT_ID = "coins_60";
		
		
		/** Static Final Members **/
		
		// Define the virtual currencies.
		public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
			
			"COINS",                               // name
			"CURRENCY COINS",                           // description
			COIN_CURRENCY_ITEM_ID                                // item id
			
			);
		
		// Define the currency packs.
		public static VirtualCurrencyPack COIN10_PACK = new VirtualCurrencyPack(
			
			"10000 COINS",                                  // name
			"GET 10,000 COINS",                           // description
			COIN10_PACK_PRODUCT_ID,                       // item id
			10000,                                    // number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,                                // the currency associated with this pack
			
			new PurchaseWithMarket(
				COIN10_PACK_PRODUCT_ID,
				0.99)
			
			);
		
		// Define the currency packs.
		public static VirtualCurrencyPack COIN25_PACK = new VirtualCurrencyPack(
			
			"25000 COINS",                                  // name
			"GET 25,000 COINS",                           // description
			COIN25_PACK_PRODUCT_ID,                       // item id
			25000,                                    // number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,                                // the currency associated with this pack
			
			new PurchaseWithMarket(
				COIN25_PACK_PRODUCT_ID,
				1.99)
			
			);
		
		// Define the currency packs.
		public static VirtualCurrencyPack COIN40_PACK = new VirtualCurrencyPack(
			
			"40000 COINS",                                  // name
			"GET 40,000 COINS",                           // description
			COIN40_PACK_PRODUCT_ID,                       // item id
			40000,                                    // number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,                                // the currency associated with this pack
			
			new PurchaseWithMarket(
				COIN40_PACK_PRODUCT_ID,
				2.99)
			
			);

		// Define the currency packs.
		public static VirtualCurrencyPack COIN60_PACK = new VirtualCurrencyPack(
			
			"60000 COINS",                                  // name
			"GET 60,000 COINS",                           // description
			COIN60_PACK_PRODUCT_ID,                       // item id
			60000,                                    // number of currencies in the pack
			COIN_CURRENCY_ITEM_ID,                                // the currency associated with this pack
			
			new PurchaseWithMarket(
				COIN60_PACK_PRODUCT_ID,
				3.99)
			
			);
		
		//  Member Functions  
		
		/**
		 * Retrieves the version of the economy.  The version of the economy can be changed in code
		 * and used to upgrade existing clients.
		 *
		 * @return the version of the economy.
		 */
		public int GetVersion() {
			// Raise this when an id, amount or price above changes.
			return 0;
		}

		/**
		 * Retrieves the virtual currencies supported by the game.
		 *
		 * @return the supported virtual currencies
		 */
		public VirtualCurrency[] GetCurrencies() {
			// There is only one currency, and every pack above points at it.
			return new VirtualCurrency[]{COIN_CURRENCY};
		}
		
		/**
		 * Retrieves the virtual goods supported by the game.
		 *
		 * @return the game's virtual goods
		 */
		public VirtualGood[] GetGoods() {
			// This is empty because hearts, shields and 2x are counted in PlayerPrefs by
			// ShipScript, not kept as store goods.
			return new VirtualGood[0];
		}
		
		/**
		 * Retrieves the virtual currency packs available.
		 *
		 * @return the game's virtual currency packs
		 */
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			// A new array is built on each call, so writing into the result cannot change the
			// static pack fields.
			return new VirtualCurrencyPack[]{COIN10_PACK,COIN25_PACK,COIN40_PACK,COIN60_PACK};
		}
		
		/**
		 * Retrieves the virtual categories supported by the game.
		 *
		 * @return the game's various categories
		 */
		public VirtualCategory[] GetCategories() {
			
			// No categories
			return new VirtualCategory[]{};
			
		}
	}

}
