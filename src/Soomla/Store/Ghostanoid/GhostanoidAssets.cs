namespace Soomla.Store.Ghostanoid {

	public class GhostanoidAssets : IStoreAssets {

		/** Static Final Members **/
		
		// Currency IDs
		public const string COIN_CURRENCY_ITEM_ID				= "currency_coin";
		
		// Virtual Currency Pack IDs
		public const string DOLLA_COIN_PACK_ITEM_ID				= "100_coins";
		public const string THREE_DOLLA_COIN_PACK_ITEM_ID		= "400_coins";
		public const string FIVE_DOLLA_COIN_PACK_ITEM_ID		= "800_coins";
		public const string TEN_DOLLA_COIN_PACK_ITEM_ID			= "1700_coins";
		public const string TWENTYFIVE_DOLLA_COIN_PACK_ITEM_ID	= "3800_coins";
		public const string FIFTY_DOLLA_COIN_PACK_ITEM_ID		= "9001_coins";
		public const string ONEHUNDRED_DOLLA_COIN_PACK_ITEM_ID	= "20000_coins";
		
		// Non-Consumables
		public const string NO_ADS_LIFETIME_PRODUCT_ID 			= "no_ads";
		
		//Goods
		public const string ENLARGER_GOOD_ITEM_ID					= "enlarger_good";
		public const string BALL_GOOD_ITEM_ID					= "ball_good";
		public const string FIREBALL_GOOD_ITEM_ID 				= "fireball_good";
		public const string MINIGUN_GOOD_ITEM_ID 				= "minigun_good";
		public const string GHOSTPLOSION_GOOD_ITEM_ID 			= "ghostplosion_good";

		
		// Currencies
		public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
			"Coins", 																//Defines the name of the Virtual Currency
			string.Empty, 															//Defines the description of the Virtual Currency
			"currency_coin" 														//Defines the item_id of the Virtual Currency
		);


		// Virtual Currency Packs
		public static VirtualCurrencyPack DOLLA_COIN_PACK = new VirtualCurrencyPack(
			"100 Coins", 															//Defines the name of the Virtual Currency Pack.
			"Test refund of an item", 												//Defines the description of the Virtual Currency Pack.
			"coins_100", 															//Defines the item_id of the Virtual Currency Pack.
			100,						 											//Defines the amount of virtual currency (Virtual Currency Item) that the Virtual Currency Pack gives the user.
			"currency_coin", 														//Defines the Virtual Currency (Virtual Currency Item) that will be given to the user when purchasing this Virtual Currency Pack.
			new PurchaseWithMarket (GhostanoidAssets.DOLLA_COIN_PACK_ITEM_ID, 0.99) 		//Defines the purchase type and parameters for the purchase of this virtual currency pack.
		);
		
		public static VirtualCurrencyPack THREE_DOLLA_COIN_PACK = new VirtualCurrencyPack(
			"400 Coins", 															//Defines the name of the Virtual Currency Pack.
			"Test cancellation of an item", 													//Defines the description of the Virtual Currency Pack.
			"coins_400", 															//Defines the item_id of the Virtual Currency Pack.
			400,						 											//Defines the amount of virtual currency (Virtual Currency Item) that the Virtual Currency Pack gives the user.
			"currency_coin", 														//Defines the Virtual Currency (Virtual Currency Item) that will be given to the user when purchasing this Virtual Currency Pack.
			new PurchaseWithMarket (GhostanoidAssets.THREE_DOLLA_COIN_PACK_ITEM_ID, 2.99) 		//Defines the purchase type and parameters for the purchase of this virtual currency pack.
		);
		
		public static VirtualCurrencyPack FIVE_DOLLA_COIN_PACK = new VirtualCurrencyPack(
			"800 Coins", 															//Defines the name of the Virtual Currency Pack.
			"Test purchase of an item", 														//Defines the description of the Virtual Currency Pack.
			"coins_800", 															//Defines the item_id of the Virtual Currency Pack.
			800,						 											//Defines the amount of virtual currency (Virtual Currency Item) that the Virtual Currency Pack gives the user.
			"currency_coin", 														//Defines the Virtual Currency (Virtual Currency Item) that will be given to the user when purchasing this Virtual Currency Pack.
			new PurchaseWithMarket (GhostanoidAssets.FIVE_DOLLA_COIN_PACK_ITEM_ID, 4.99) 		//Defines the purchase type and parameters for the purchase of this virtual currency pack.
		);
		
		public static VirtualCurrencyPack TEN_DOLLA_COIN_PACK = new VirtualCurrencyPack(
			"1700 Coins", 															//Defines the name of the Virtual Currency Pack.
			"Test item unavailable", 												//Defines the description of the Virtual Currency Pack.
			"coins_1700", 															//Defines the item_id of the Virtual Currency Pack.
			1700,						 											//Defines the amount of virtual currency (Virtual Currency Item) that the Virtual Currency Pack gives the user.
			"currency_coin", 														//Defines the Virtual Currency (Virtual Currency Item) that will be given to the user when purchasing this Virtual Currency Pack.
			new PurchaseWithMarket (GhostanoidAssets.TEN_DOLLA_COIN_PACK_ITEM_ID, 9.99) 		//Defines the purchase type and parameters for the purchase of this virtual currency pack.
		);

		public static VirtualCurrencyPack TWENTYFIVE_DOLLA_COIN_PACK = new VirtualCurrencyPack(
			"3800 Coins", 															//Defines the name of the Virtual Currency Pack.
			"Awesome choice!",														//Defines the description of the Virtual Currency Pack.
			"coins_3800", 															//Defines the item_id of the Virtual Currency Pack.
			3800,						 											//Defines the amount of virtual currency (Virtual Currency Item) that the Virtual Currency Pack gives the user.
			"currency_coin", 														//Defines the Virtual Currency (Virtual Currency Item) that will be given to the user when purchasing this Virtual Currency Pack.
			new PurchaseWithMarket (GhostanoidAssets.TWENTYFIVE_DOLLA_COIN_PACK_ITEM_ID, 24.99) 		//Defines the purchase type and parameters for the purchase of this virtual currency pack.
		);
		public static VirtualCurrencyPack FIFTY_DOLLA_COIN_PACK = new VirtualCurrencyPack(
			"9001 Coins", 															//Defines the name of the Virtual Currency Pack.
			"IT'S TRULY OVER 9000!!",												//Defines the description of the Virtual Currency Pack.
			"coins_9001", 															//Defines the item_id of the Virtual Currency Pack.
			9001,						 											//Defines the amount of virtual currency (Virtual Currency Item) that the Virtual Currency Pack gives the user.
			"currency_coin", 														//Defines the Virtual Currency (Virtual Currency Item) that will be given to the user when purchasing this Virtual Currency Pack.
			new PurchaseWithMarket (GhostanoidAssets.FIFTY_DOLLA_COIN_PACK_ITEM_ID, 49.99) 		//Defines the purchase type and parameters for the purchase of this virtual currency pack.
		);
		public static VirtualCurrencyPack ONEHUNDRED_DOLLA_COIN_PACK = new VirtualCurrencyPack(
			"20000 Coins", 															//Defines the name of the Virtual Currency Pack.
			"TIME TO WRECK HAVOC!",													//Defines the description of the Virtual Currency Pack.
			"coins_20000", 															//Defines the item_id of the Virtual Currency Pack.
			20000,						 											//Defines the amount of virtual currency (Virtual Currency Item) that the Virtual Currency Pack gives the user.
			"currency_coin", 														//Defines the Virtual Currency (Virtual Currency Item) that will be given to the user when purchasing this Virtual Currency Pack.
			new PurchaseWithMarket (GhostanoidAssets.ONEHUNDRED_DOLLA_COIN_PACK_ITEM_ID, 99.99) 		//Defines the purchase type and parameters for the purchase of this virtual currency pack.
		);
		
		// Good
		public static VirtualGood ENLARGER_GOOD = new SingleUseVG(
			"ENLARGER",																//Defines the name of the Good.
			"Increase the size of your ball",										//Defines the description of the Good.
			"enlarger_good",														//Defines the item_id of the Good.
			new PurchaseWithVirtualItem ("currency_coin", 50) 	//Defines the purchase type and parameters for the purchase of this Good.
		);
		
		public static VirtualGood BALL_GOOD = new SingleUseVG(
			"BALL",																	//Defines the name of the Good.
			"Adds a ball, 1 level only",											//Defines the description of the Good.
			"ball_good",															//Defines the item_id of the Good.
			new PurchaseWithVirtualItem ("currency_coin", 100) 	//Defines the purchase type and parameters for the purchase of this Good.
		);
		
		public static VirtualGood FIREBALL_GOOD = new SingleUseVG(
			"FIREBALL",																//Defines the name of the Good.
			"Activates fireball bonus",												//Defines the description of the Good.
			"fireball_good",														//Defines the item_id of the Good.
			new PurchaseWithVirtualItem ("currency_coin", 200) 	//Defines the purchase type and parameters for the purchase of this Good.
		);
		
		public static VirtualGood MINIGUN_GOOD = new SingleUseVG(
			"MINIGUN",																//Defines the name of the Good.
			"SAY HELLO TO MY LITTLE FRIEND",										//Defines the description of the Good.
			"minigun_good",															//Defines the item_id of the Good.
			new PurchaseWithVirtualItem ("currency_coin", 150) 	//Defines the purchase type and parameters for the purchase of this Good.
		);
		
		public static VirtualGood GHOSTPLOSION_GOOD = new SingleUseVG(
			"GHOSTPLOSION",															//Defines the name of the Good.
			"Banish all visible ghosts",											//Defines the description of the Good.
			"ghostplosion_good",													//Defines the item_id of the Good.
			new PurchaseWithVirtualItem ("currency_coin", 300) 	//Defines the purchase type and parameters for the purchase of this Good.
		);
		
		// Categories
		public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory("General"
			, new System.Collections.Generic.List<string> (new string[] { GhostanoidAssets.ENLARGER_GOOD_ITEM_ID,GhostanoidAssets.BALL_GOOD_ITEM_ID, GhostanoidAssets.FIREBALL_GOOD_ITEM_ID, GhostanoidAssets.MINIGUN_GOOD_ITEM_ID, GhostanoidAssets.GHOSTPLOSION_GOOD_ITEM_ID})
		);

		// Non-Consumables
		public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
			"No Ads", 																//Defines the name of the Lifetime Virtual Good.
			"No More Ads!", 														//Defines the description of the Lifetime Virtual Good.
			"no_ads", 																//Defines the item_id of the Lifetime Virtual Good.
			new PurchaseWithMarket(GhostanoidAssets.NO_ADS_LIFETIME_PRODUCT_ID, 0.99) //Defines the purchase type and parameters for the purchase of this Lifetime Virtual Good.
		);		

		/** IStoreAssets implementation **/
		
		public int GetVersion() {
			return 0;
		}
		
		// Returns the definitions for the Virtual Currencies in our game.
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{COIN_CURRENCY};
		}
		
		// Returns the definitions for the Virtual Goods in our game.
		public VirtualGood[] GetGoods() {
			return new VirtualGood[] { ENLARGER_GOOD, BALL_GOOD, FIREBALL_GOOD, MINIGUN_GOOD, GHOSTPLOSION_GOOD};
		}
		
		// Returns the definitions for the Virtual Currency Packs in our game.
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			return new VirtualCurrencyPack[] {DOLLA_COIN_PACK, THREE_DOLLA_COIN_PACK, FIVE_DOLLA_COIN_PACK, 
											TEN_DOLLA_COIN_PACK, TWENTYFIVE_DOLLA_COIN_PACK, FIFTY_DOLLA_COIN_PACK, 
											ONEHUNDRED_DOLLA_COIN_PACK};
		}
		
		// Defines the Virtual Categories in our game.
		// We are using this in defining from which Virtual Currency a Menu gets its items.
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{ GENERAL_CATEGORY };
		}
	}
}
