/*
 * Each public method buys one coin pack by passing its GhostanoidAssets item ID to
 * StoreInventory.BuyItem. No method returns a result or checks whether the purchase went through.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;

/// <summary>
/// This class contains methods to buy coin packs. It represents the highest level of communication
/// with the in-app billing service.
/// </summary>
namespace Soomla.Store.Ghostanoid
{
	/// <summary>
	/// Because these methods are public, void and take no parameters, Unity UI Buttons can call
	/// them from OnClick.
	/// </summary>
	public class BUY_COINS : MonoBehaviour
	{
		public void BuyDollaPack()
		{
			StoreInventory.BuyItem( GhostanoidAssets.DOLLA_COIN_PACK.ItemId );
		}
		public void BuyThreeDollaPack()
		{
			StoreInventory.BuyItem( GhostanoidAssets.THREE_DOLLA_COIN_PACK.ItemId );
		}
		public void BuyFiveDollaPack()
		{
			StoreInventory.BuyItem( GhostanoidAssets.FIVE_DOLLA_COIN_PACK.ItemId );
		}
		public void BuyTenDollaPack()
		{
			StoreInventory.BuyItem( GhostanoidAssets.TEN_DOLLA_COIN_PACK.ItemId );
		}
		public void BuyTwentyFiveDollaPack()
		{
			StoreInventory.BuyItem( GhostanoidAssets.TWENTYFIVE_DOLLA_COIN_PACK.ItemId );
		}
		public void BuyFiftyDollaPack()
		{
			StoreInventory.BuyItem( GhostanoidAssets.FIFTY_DOLLA_COIN_PACK.ItemId );
		}
		public void BuyHundredDollaPack()
		{
			// A new pack needs both a GhostanoidAssets entry and a matching method here.
			StoreInventory.BuyItem( GhostanoidAssets.ONEHUNDRED_DOLLA_COIN_PACK.ItemId );
		}
	}
}
