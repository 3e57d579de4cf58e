/*
 * Jobs J24 and J28–J34: the level complete screen, the store, bought power-ups, shop analytics
 * and ads.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using GoogleMobileAds.Api;
using Soomla.Store.Ghostanoid;
using Xunit;

/// <summary>
/// Tests for the level complete screen, the store start and first gift, buying goods and coin
/// packs, price and balance texts, power-ups bought for a level, shop analytics and ads. Every test
/// reaches Play.Fresh through a helper, which also clears the ad statics and Billing.paid.
/// </summary>
public class StoreTests {

	/* The level ends with this score and these lives; before runs first, as earlier play would. */
	static CompleteMenu Complete(string scene, int score, int lives, System.Action before = null) {
		// Play.Level runs the scene and one frame, then score and lives are overwritten. The
		// before action runs after that but before the menu is activated, so the prefs it sets
		// look like earlier play to CompleteMenu.
		Level_Data_Control level = Play.Level(scene);
		level.levelScore = score;
		level.playerLives = lives;
		if(before != null) before();
		// Activating the menu starts its sequence; the frame lets it begin.
		level.CompleteMenu.SetActive(true);
		Host.Frame();
		return level.CompleteMenu.GetComponent<CompleteMenu>();
	}

	static int Coins { get { return StoreInventory.GetItemBalance("currency_coin"); } }
	/// <summary>
	/// Counts the star objects the menu has switched on.
	/// </summary>
	static int StarsShown(CompleteMenu menu) { return System.Array.FindAll(menu.stars, s => s.activeSelf).Length; }

	[Fact]
	public void J24_LevelCompleteScreen() {
		CompleteMenu menu = Complete("1_7", 12000, 3);
		Assert.Equal("Level complete!", menu.resultText.text);
		Assert.Same(menu.winSound, menu.audio.clip);
		Host.Run(0.98f);
		// The score counts up, so at 0.98 s the text is about halfway to 12000 (5500 to 6500),
		// with the counting sound playing and no stars yet.
		Assert.InRange(int.Parse(menu.ScoreText.text), 5500, 6500);
		Assert.True(menu.countSFX.isPlaying);
		Assert.Equal(0, StarsShown(menu));
		Host.Run(1.1f);
		// By 2.08 s the full score is shown and 2 coins are awarded.
		Assert.Equal("12000", menu.ScoreText.text);
		Assert.Equal("+2", menu.goldText.text);
		Assert.Equal(2, Coins);
		Host.Run(0.5f);
		// One star by 2.58 s and all three by 3.58 s; the coin total stays 2, so the reward is
		// paid once.
		Assert.Equal(1, StarsShown(menu));
		Host.Run(1);
		Assert.Equal(3, StarsShown(menu));
		Assert.Equal(2, Coins);
		Assert.Equal(3, PlayerPrefs.GetInt("1_7_stars"));
		Assert.Equal(12000, PlayerPrefs.GetInt("1_7_score"));
		// Completing 1_7 is expected to open 1_8 at 0 and to log the unlock of worlds 2 and 3
		// exactly once each.
		Assert.Equal(0, PlayerPrefs.GetInt("1_8_stars"));
		Assert.True(PlayerPrefs.HasKey("1_8_stars"));
		Assert.True(menu.nextButton.activeSelf && menu.restartButton.activeSelf && menu.menuButton.activeSelf);
		Assert.Equal(1, Play.Count("Unlocked world / Player unlocked new world / 2"));
		Assert.Equal(1, Play.Count("Unlocked world / Player unlocked new world / 3"));
		Complete("2_25", 100, 3, () => {
			for(int i = 1; i <= 24; i++) PlayerPrefs.SetInt("2_" + i + "_stars", 3);
		});
		// Completing 2_25 after 1 to 24 hold 3 stars is expected to open the secret level 2_26 at
		// 0. The default of -1 tells a missing key apart from 0.
		Assert.Equal(0, PlayerPrefs.GetInt("2_26_stars", -1));
	}

	[Fact]
	public void AFailGivesNothingAndKeepsTheBest() {
		// 9000 points with 2 lives is expected to earn 2 stars.
		CompleteMenu menu = Complete("1_7", 9000, 2);
		Host.Run(3);
		Assert.Equal(2, StarsShown(menu));
		// Zero lives means a fail. Complete calls Fresh, so the coins from the first run are gone
		// before this one.
		menu = Complete("1_7", 12000, 0, () => {
			PlayerPrefs.SetInt("1_7_stars", 2);
			PlayerPrefs.SetInt("1_7_score", 20000);
			PlayerPrefs.SetInt("w_2_unlocked", 1);
			PlayerPrefs.SetInt("w_3_unlocked", 1);
		});
		Host.Run(3);
		Assert.Equal("Level failed", menu.resultText.text);
		Assert.Same(menu.failSound, menu.audio.clip);
		Assert.Equal(0, StarsShown(menu));
		Assert.Equal(0, Coins);
		Assert.False(menu.nextButton.activeSelf);
		// The stored best of 2 stars and 20000 stays, and no world unlock is logged, while worlds
		// 2 and 3 are already marked unlocked.
		Assert.Equal(2, PlayerPrefs.GetInt("1_7_stars"));
		Assert.Equal(20000, PlayerPrefs.GetInt("1_7_score"));
		Assert.False(PlayerPrefs.HasKey("1_8_stars"));
		Assert.Equal(0, Play.Count("Unlocked world"));
	}

	[Fact]
	public void LevelTwentyFiveHidesNextAndAllStarsOpenTheSecretLevel() {
		// After 3_25 the next button stays hidden.
		Assert.False(Complete("3_25", 100, 3).nextButton.activeSelf);
		// 3_24 is the last world 3 level below 26 still missing 3 stars, so completing it is
		// expected to create 3_26 at 0.
		Complete("3_24", 100, 3, () => {
			for(int i = 1; i <= 25; i++) if(i != 24) PlayerPrefs.SetInt("3_" + i + "_stars", 3);
		});
		Assert.True(PlayerPrefs.HasKey("3_26_stars"));
		Assert.Equal(0, PlayerPrefs.GetInt("3_26_stars"));
	}

	/// <summary>
	/// Loads MainMenu with the store object Foo and the first-time gift, plus anything more adds,
	/// then runs one frame.
	/// </summary>
	static void Store(System.Action more = null) {
		Play.Scene("MainMenu", () => {
			Play.Add<Foo>("Store");
			Play.Add<FIRST_TIME_GIFT>("Gift");
			if(more != null) more();
		});
		Host.Frame();
	}

	[Fact]
	public void J28_StoreStartAndFirstGift() {
		Store();
		Assert.True(Play.Logged("OnStoreControllerInitialized"));
		Foo foo = GameObject.Find("Store").GetComponent<Foo>();
		// Reads the seven private pack fields by reflection; each must be set once the store has
		// started.
		foreach(string pack in new[] { "one", "three", "five", "ten", "twentyfive", "fifty", "hundred" })
			Assert.NotNull(typeof(Foo).GetField(pack, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(foo));
		Assert.Equal(500, Coins);
		Assert.Equal(2, StoreInventory.GetItemBalance("enlarger_good"));
		Assert.Equal(1, StoreInventory.GetItemBalance("fireball_good"));
		// Reloading MainMenu without Fresh keeps 500 coins and 2 enlargers, so the first gift is
		// given only once.
		Host.Load("MainMenu");
		Host.Frame();
		Assert.Equal(500, Coins);
		Assert.Equal(2, StoreInventory.GetItemBalance("enlarger_good"));
	}

	[Fact]
	public void J29_BuyingPowerUps() {
		Store(() => Play.Add<BUY_STUFF>("Buy"));
		BUY_STUFF buy = GameObject.Find("Buy").GetComponent<BUY_STUFF>();
		buy.BuyEnlarger();
		// 500 coins become 450 and the enlarger count goes from 2 to 3.
		Assert.Equal(450, Coins);
		Assert.Equal(3, StoreInventory.GetItemBalance("enlarger_good"));
		Assert.True(Play.Logged("OnItemPurchased: enlarger_good"));
		// With 250 coins left, buying a ghostplosion is expected to fail: nothing is spent or
		// given, and a store error is logged.
		StoreInventory.TakeItem("currency_coin", 200);
		buy.BuyGhostplosion();
		Assert.Equal(250, Coins);
		Assert.Equal(0, StoreInventory.GetItemBalance("ghostplosion_good"));
		Assert.True(Play.Logged("OnUnexpectedErrorInStore"));
	}

	[Fact]
	public void UnknownItemsAreReportedAndBalancesNeverGoBelowZero() {
		Store();
		StoreInventory.BuyItem("no_such_good");
		Assert.True(Play.Logged("OnUnexpectedErrorInStoreno purchasable item no_such_good"));
		// Taking 5 from a balance of 1 leaves 0, not -4.
		StoreInventory.TakeItem("fireball_good", 5);
		Assert.Equal(0, StoreInventory.GetItemBalance("fireball_good"));
	}

	[Fact]
	public void J30_BuyingCoinPacks() {
		Store(() => Play.Add<BUY_COINS>("Coins"));
		BUY_COINS buy = GameObject.Find("Coins").GetComponent<BUY_COINS>();
		// With Billing.paid false, the purchase starts and is logged as not paid, but never
		// completes and the coins stay at 500.
		buy.BuyDollaPack();
		Assert.True(Play.Logged("OnMarketPurchaseStarted: coins_100"));
		Assert.True(Play.Logged("not paid"));
		Assert.False(Play.Logged("OnMarketPurchase: "));
		Assert.Equal(500, Coins);
		Billing.paid = true;
		// Once paid, the pack adds 1700: 500 + 1700 = 2200.
		buy.BuyTenDollaPack();
		Assert.True(Play.Logged("OnMarketPurchase: coins_1700"));
		Assert.Equal(2200, Coins);
	}

	[Fact]
	public void J31_StoreDisplays() {
		MarketItem market = ((PurchaseWithMarket)GhostanoidAssets.FIVE_DOLLA_COIN_PACK.PurchaseType).MarketItem;
		// Set before the store is built and reset in finally, so later tests see no market price
		// even if Store throws.
		market.MarketPriceAndCurrency = "4,99 EUR";
		try {
			Store(() => {
				Play.Add<Text>("Price").gameObject.AddComponent<SHOW_PRICE>().product_id = "400";
				Play.Add<Text>("MarketPrice").gameObject.AddComponent<SHOW_PRICE>().product_id = "800";
				Play.Add<Text>("Fireballs").gameObject.AddComponent<SHOW_STUFF>().item_id = "fireball";
				Play.Add<Text>("Gold").gameObject.AddComponent<ShowGoldAmmount>();
			});
		}
		finally { market.MarketPriceAndCurrency = null; }
		Host.Frame();
		// Product "400" shows the price "2.99", while "800" shows the market string; the other
		// texts show the fireball and coin balances.
		Assert.Equal("2.99", GameObject.Find("Price").GetComponent<Text>().text);
		Assert.Equal("4,99 EUR", GameObject.Find("MarketPrice").GetComponent<Text>().text);
		Assert.Equal("1", GameObject.Find("Fireballs").GetComponent<Text>().text);
		Assert.Equal("500", GameObject.Find("Gold").GetComponent<Text>().text);
	}

	[Fact]
	public void J32_BoughtPowerUpsInALevel() {
		string[] goods = { "enlarger", "ball", "fireball", "minigun", "ghostplosion" };
		Sprite none = new Sprite { name = "none" }, owned = new Sprite { name = "owned" };
		Level_Data_Control level = Play.Level("1_1", () => {
			UI_Bonuses_Control bonuses = Play.Add<UI_Bonuses_Control>("Bonuses", GameObject.Find("Canvas"));
			GameObject[] prefabs = new GameObject[5];
			for(int i = 0; i < 5; i++) {
				prefabs[i] = Host.Prefab(goods[i], typeof(RectTransform), typeof(Image), typeof(Button), typeof(UI_Bonus_Prefab_Control));
				UI_Bonus_Prefab_Control bonus = prefabs[i].GetComponent<UI_Bonus_Prefab_Control>();
				// The cast matches each goods name to the enum value at the same index.
				bonus.myType = (UI_Bonus_Prefab_Control.BonusTypes)i;
				bonus.sprites = new[] { none, owned };
				// Wiring onClick here lets invoking the Button run the bonus itself.
				prefabs[i].GetComponent<Button>().onClick.AddListener(bonus.ActivateAndDestroyMe);
			}
			bonuses.enlargerPrefab = prefabs[0];
			bonuses.ballPrefab = prefabs[1];
			bonuses.fireballPrefab = prefabs[2];
			bonuses.minigunPrefab = prefabs[3];
			bonuses.ghostplosionPrefab = prefabs[4];
		});
		// One of each good is given after the level has started.
		foreach(string good in goods) StoreInventory.GiveItem(good + "_good", 1);
		Ghost_Control ghost = Play.Spawn<Ghost_Control>(Play.Ghost("Ghost_Basic", Ghost_Control.GhostType.Basic), Vector3.zero);
		Transform bonusBar = GameObject.Find("Bonuses").transform;
		// The bonus bar is still empty at 2.9 s and holds all five buttons at 3.1 s, each showing
		// "owned".
		Host.Run(2.9f);
		Assert.Equal(0, Play.Children(bonusBar));
		Host.Run(0.2f);
		Assert.Equal(5, Play.Children(bonusBar));
		foreach(Transform button in bonusBar) {
			Assert.Equal("owned", button.GetComponent<Image>().sprite.name);
			button.GetComponent<Button>().onClick.Invoke();
		}
		Host.Frame();
		Player_Ball_Control ball = Play.Ball;
		// All five effects are expected: a large ball with a 30 s timer, 4 lives, a fire ball, the
		// guns animation, and the ghost dead. Afterwards every button shows "none" and every
		// balance is 0.
		Assert.Equal(Player_Ball_Control.BallSizes.Large, ball.ballSize);
		Assert.Equal(30, ball.sizeTimer, 1);
		Assert.Equal(4, level.playerLives);
		Assert.Equal(Player_Ball_Control.BallStates.Fire, ball.ballState);
		Assert.True(Play.Paddle.animation.IsPlaying("PreparingGuns"));
		Assert.Equal(Ghost_Control.GhostState.Death, ghost.ghostState);
		foreach(Transform button in bonusBar) Assert.Equal("none", button.GetComponent<Image>().sprite.name);
		foreach(string good in goods) Assert.Equal(0, StoreInventory.GetItemBalance(good + "_good"));
	}

	[Fact]
	public void J33_ShopAnalytics() {
		Play.Scene("MainMenu", () => {
			ShopHasBeenOpened shop = Play.Add<ShopHasBeenOpened>("Shop");
			// The anal field gets a GoogleAnalyticsV3 on the same object; two calls must log the
			// shop-opened event only once.
			shop.anal = shop.gameObject.AddComponent<GoogleAnalyticsV3>();
		});
		ShopHasBeenOpened opened = GameObject.Find("Shop").GetComponent<ShopHasBeenOpened>();
		opened.CheckIfFirstTimeOpened();
		opened.CheckIfFirstTimeOpened();
		Assert.Equal(1, Play.Count("Analytics: event Shop / Shop opened / Player clicked shop button / 1"));
	}

	const string InterstitialShown = "AndroidInterstitialClient YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID shown";

	/// <summary>
	/// Loads a scene with AdMobShowHere set for one show window, without calling Fresh, so
	/// AdMobStatic and the log carry over from one visit to the next.
	/// </summary>
	static void AdScreen(string scene, AdMobInterstial.InterstialShowWindow window, bool banner) {
		Host.Load(scene, () => {
			AdMobShowHere ads = Play.Add<AdMobShowHere>("Ads");
			ads.ShowBanner = banner;
			ads.ShowInterstitial = true;
			ads.interSW = window;
		});
		Host.Frame();
	}

	[Fact]
	public void J34_Ads() {
		// The Preview scene caches an interstitial that is loaded, logs two load requests, and
		// ends with a hide.
		Play.Scene("Preview", () => Play.Add<AdMobCacheHere>("AdMob"));
		InterstitialAd first = AdMobStatic.interstitial;
		Assert.True(first.IsLoaded());
		Assert.Equal(2, Play.Count("load, keywords [game], child-directed False"));
		Assert.EndsWith("hidden", Host.log[Host.log.Count - 1]);
		AdScreen("MainMenu", AdMobInterstial.InterstialShowWindow.MainMenu, true);
		// The AdMob object survives the scene change. Showing the interstitial replaces it with a
		// new loaded one, and the banner is shown last.
		Assert.NotNull(GameObject.Find("AdMob"));
		Assert.Equal(1, Play.Count(InterstitialShown));
		Assert.NotSame(first, AdMobStatic.interstitial);
		Assert.True(AdMobStatic.interstitial.IsLoaded());
		Assert.EndsWith("AndroidBannerClient YOUR_ANDROID_BANNER_AD_UNIT_ID shown", Host.log[Host.log.Count - 1]);
		// Deactivating Ads hides the banner.
		GameObject.Find("Ads").SetActive(false);
		Assert.EndsWith("hidden", Host.log[Host.log.Count - 1]);
		AdScreen("MainMenu", AdMobInterstial.InterstialShowWindow.MainMenu, true);
		Assert.Equal(2, Play.Count(InterstitialShown));
		// Level-end visits 1 to 3 show nothing new; the fourth visit raises the shown count from 2
		// to 3.
		for(int visit = 1; visit <= 4; visit++) {
			AdScreen("1_1", AdMobInterstial.InterstialShowWindow.LevelEnd, false);
			Assert.Equal(visit < 4 ? 2 : 3, Play.Count(InterstitialShown));
		}
	}
}
