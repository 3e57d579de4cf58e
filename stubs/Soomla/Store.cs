/*
 * A small working replacement for the Soomla store plug-in, which no registry serves: the items of
 * a virtual economy, a catalogue filled from the game's IStoreAssets, balances kept in PlayerPrefs,
 * purchases with coins, and market purchases handed to the billing stand-in (Billing.cs).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {

	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public abstract class VirtualItem {
		public string Name;
		public string Description;
		public string ItemId;
		protected VirtualItem(string name, string description, string itemId) {
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public abstract class PurchasableVirtualItem : VirtualItem {
		public PurchaseType PurchaseType;
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId) {
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem {
		public int CurrencyAmount;
		public string CurrencyItemId;
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) {
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem {
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	/* A good used up one at a time. */
	public class SingleUseVG : VirtualGood {
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	/* A good bought once and kept. */
	public class LifetimeVG : VirtualGood {
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCategory {
		public string Name;
		public List<string> GoodItemIds;
		public VirtualCategory(string name, List<string> goodItemIds) {
			Name = name;
			GoodItemIds = goodItemIds;
		}
	}

	public abstract class PurchaseType { }

	public class MarketItem {
		public string ProductId;
		public double Price;
		/* The market's own price text; null while the market has told none. */
		public string MarketPriceAndCurrency;
		public MarketItem(string productId, double price) {
			ProductId = productId;
			Price = price;
		}
	}

	public class PurchaseWithMarket : PurchaseType {
		public MarketItem MarketItem;
		public PurchaseWithMarket(string productId, double price) { MarketItem = new MarketItem(productId, price); }
	}

	public class PurchaseWithVirtualItem : PurchaseType {
		public string TargetItemId;
		public int Amount;
		public PurchaseWithVirtualItem(string targetItemId, int amount) {
			TargetItemId = targetItemId;
			Amount = amount;
		}
	}

	public static class StoreEvents {
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<List<MarketItem>> OnMarketItemsRefreshFinished = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<string> OnUnexpectedErrorInStore = delegate { };
	}

	public static class StoreInfo {
		internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		public static VirtualItem GetItemByItemId(string itemId) {
			VirtualItem item;
			// An unknown id gives null here. Soomla's StoreInfo throws
			// VirtualItemNotFoundException instead.
			return items.TryGetValue(itemId, out item) ? item : null;
		}

		public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId) {
			foreach(VirtualItem item in items.Values) {
				PurchasableVirtualItem pvi = item as PurchasableVirtualItem;
				PurchaseWithMarket market = pvi == null ? null : pvi.PurchaseType as PurchaseWithMarket;
				if(market != null && market.MarketItem.ProductId == productId) return pvi;
			}
			return null;
		}
	}

	public static class SoomlaStore {
		public static void Initialize(IStoreAssets assets) {
			List<VirtualItem> all = new List<VirtualItem>(assets.GetCurrencies());
			all.AddRange(assets.GetGoods());
			all.AddRange(assets.GetCurrencyPacks());
			foreach(VirtualItem item in all) StoreInfo.items[item.ItemId] = item;
			StoreEvents.OnSoomlaStoreInitialized();
			List<MarketItem> marketItems = new List<MarketItem>();
			foreach(VirtualCurrencyPack pack in assets.GetCurrencyPacks())
				marketItems.Add(((PurchaseWithMarket)pack.PurchaseType).MarketItem);
			// Market items are reported at once with the prices from the assets, and
			// MarketPriceAndCurrency stays null. Soomla asks the market and reports its answer
			// later.
			StoreEvents.OnMarketItemsRefreshFinished(marketItems);
		}
	}

	/* Balances live in PlayerPrefs under "balance:" + item id, so they last between runs. */
	public static class StoreInventory {
		static string Key(string itemId) { return "balance:" + itemId; }

		public static int GetItemBalance(string itemId) { return PlayerPrefs.GetInt(Key(itemId)); }
		public static void GiveItem(string itemId, int amount) { PlayerPrefs.SetInt(Key(itemId), GetItemBalance(itemId) + amount); }
		public static void TakeItem(string itemId, int amount) { PlayerPrefs.SetInt(Key(itemId), Math.Max(0, GetItemBalance(itemId) - amount)); }

		public static void BuyItem(string itemId) {
			PurchasableVirtualItem pvi = StoreInfo.GetItemByItemId(itemId) as PurchasableVirtualItem;
			// An unknown id raises OnUnexpectedErrorInStore here. Soomla's BuyItem throws
			// VirtualItemNotFoundException.
			if(pvi == null) {
				StoreEvents.OnUnexpectedErrorInStore("no purchasable item " + itemId);
				return;
			}
			PurchaseWithMarket market = pvi.PurchaseType as PurchaseWithMarket;
			if(market != null) {
				StoreEvents.OnMarketPurchaseStarted(pvi);
				// The purchase finishes before BuyItem returns. With a real market the result
				// arrives later through the events.
				if(!Billing.Purchase(market.MarketItem)) return;
				VirtualCurrencyPack pack = pvi as VirtualCurrencyPack;
				if(pack != null) GiveItem(pack.CurrencyItemId, pack.CurrencyAmount);
				else GiveItem(itemId, 1);
				StoreEvents.OnMarketPurchase(pvi, "", new Dictionary<string, string>());
				return;
			}
			PurchaseWithVirtualItem price = (PurchaseWithVirtualItem)pvi.PurchaseType;
			// Too small a balance raises OnUnexpectedErrorInStore and returns here. Soomla's
			// BuyItem throws InsufficientFundsException.
			if(GetItemBalance(price.TargetItemId) < price.Amount) {
				StoreEvents.OnUnexpectedErrorInStore("not enough " + price.TargetItemId + " for " + itemId + ": " + price.Amount + " needed");
				return;
			}
			StoreEvents.OnItemPurchaseStarted(pvi);
			TakeItem(price.TargetItemId, price.Amount);
			GiveItem(itemId, 1);
			StoreEvents.OnItemPurchased(pvi, "");
		}
	}
}
