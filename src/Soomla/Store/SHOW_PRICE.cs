/*
 * Shows, in the attached Text, the price of the item whose product id is product_id plus "_coins",
 * preferring the localized market string over the numeric Price.
 */
namespace Soomla.Store
{
  using Soomla;
  using Soomla.Store;
  using UnityEngine;
  using UnityEngine.UI;

  public class SHOW_PRICE : MonoBehaviour {

    public string product_id;

    void Start() {
      PurchasableVirtualItem pvi = StoreInfo.GetPurchasableItemWithProductId(product_id + "_coins");
      // If the purchase type is not PurchaseWithMarket, as yields null and reading MarketItem
      // throws.
      MarketItem marketItem = ((pvi.PurchaseType) as PurchaseWithMarket).MarketItem;

      string price = "";
      if (marketItem.MarketPriceAndCurrency != null) {
        price = marketItem.MarketPriceAndCurrency;
      } else {
        price = marketItem.Price.ToString();
      }

      GetComponent<Text>().text = price;
    }
  }
}
