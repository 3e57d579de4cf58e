/*
 * Hooks store event handlers, then starts the store with GhostanoidAssets. Each handler writes a
 * message to the Unity console and appends the same text to eventLog. When the store reports that
 * it is initialized, seven currency packs are fetched by item id into the fields. Handlers are
 * attached in Start before Initialize so they are already in place for any event that
 * initialization raises.
 */
namespace Soomla.Store.Ghostanoid
{
  using Soomla;
  using Soomla.Store;
  using System.Collections.Generic;
  using UnityEngine;

  public class Foo : MonoBehaviour {
    VirtualCurrencyPack one;
    VirtualCurrencyPack three;
    VirtualCurrencyPack five;
    VirtualCurrencyPack ten;
    VirtualCurrencyPack twentyfive;
    VirtualCurrencyPack fifty;
    VirtualCurrencyPack hundred;

    /// <summary>
    /// Starts with placeholder text and only grows: messages are appended with no separator, and
    /// nothing clears it.
    /// </summary>
    string eventLog = "<nothing>";

    void Start() {
      StoreEvents.OnSoomlaStoreInitialized += this.onStoreControllerInitialized;
      StoreEvents.OnMarketPurchaseStarted += this.onMarketPurchaseStarted;
      StoreEvents.OnMarketPurchase += this.onMarketPurchase;
      StoreEvents.OnItemPurchaseStarted += this.onItemPurchaseStarted;
      StoreEvents.OnItemPurchased += this.onItemPurchased;
      StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
      StoreEvents.OnMarketItemsRefreshFinished += this.onMarketItemsRefreshFinished;

      // Must come after the subscriptions above; calling it first could let the initialization
      // event fire with no handler attached.
      SoomlaStore.Initialize(new GhostanoidAssets());
    }

    public void onMarketItemsRefreshFinished(List<MarketItem> marketItems) {
      foreach (MarketItem marketItem in marketItems) {
        string price = marketItem.MarketPriceAndCurrency;
        string pi = marketItem.ProductId;
      }
    }

    public void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
      Debug.Log("OnMarketPurchaseStarted: " + pvi.ItemId);
      eventLog += "OnMarketPurchaseStarted: " + pvi.ItemId;
    }

    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
      Debug.Log("OnMarketPurchase: " + pvi.ItemId);
      eventLog += "OnMarketPurchase: " + pvi.ItemId;
    }

    public void onItemPurchaseStarted(PurchasableVirtualItem pvi) {

      Debug.Log("OnItemPurchaseStarted: " + pvi.ItemId);
      eventLog += "OnItemPurchaseStarted: " + pvi.ItemId;
    }

    public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
      Debug.Log("OnItemPurchased: " + pvi.ItemId);
      eventLog += "OnItemPurchased: " + pvi.ItemId;
    }

    public void onStoreControllerInitialized() {
      // Each explicit cast throws InvalidCastException if the item stored under that id is not a
      // VirtualCurrencyPack.
      one = (VirtualCurrencyPack)StoreInfo.GetItemByItemId("coins_100");
      three = (VirtualCurrencyPack)StoreInfo.GetItemByItemId("coins_400");
      five = (VirtualCurrencyPack)StoreInfo.GetItemByItemId("coins_800");
      ten = (VirtualCurrencyPack)StoreInfo.GetItemByItemId("coins_1700");
      twentyfive = (VirtualCurrencyPack)StoreInfo.GetItemByItemId("coins_3800");
      fifty = (VirtualCurrencyPack)StoreInfo.GetItemByItemId("coins_9001");
      hundred = (VirtualCurrencyPack)StoreInfo.GetItemByItemId("coins_20000");

      Debug.Log("OnStoreControllerInitialized");
      eventLog += "OnStoreControllerInitialized";
    }

    /// <summary>
    /// The error text is appended directly after the label, with no space or separator.
    /// </summary>
    public void onUnexpectedErrorInStore(string err) {
      Debug.Log("OnUnexpectedErrorInStore" + err);
      eventLog += "OnUnexpectedErrorInStore" + err;
    }
  }
}
