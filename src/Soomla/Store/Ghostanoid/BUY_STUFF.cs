/*
 * Each public method buys one power-up good by passing its GhostanoidAssets item ID to
 * StoreInventory.BuyItem. Nothing here reads the purchase outcome.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;

/// <summary>
/// This class represents the highest level of communication
/// with the in-app billing service concerning goods.
/// It contains methods to purchase goods.
/// </summary>
namespace Soomla.Store.Ghostanoid
{
	/// <summary>
	/// Because these methods are public, void and take no parameters, Unity UI Buttons can call
	/// them from OnClick.
	/// </summary>
	public class BUY_STUFF : MonoBehaviour
	{
		public void BuyEnlarger()
		{
			StoreInventory.BuyItem( GhostanoidAssets.ENLARGER_GOOD.ItemId );
		}
		public void BuyBall()
		{
			StoreInventory.BuyItem( GhostanoidAssets.BALL_GOOD.ItemId );
		}
		public void BuyFireball()
		{
			StoreInventory.BuyItem( GhostanoidAssets.FIREBALL_GOOD.ItemId );
		}
		public void BuyMinigun()
		{
			StoreInventory.BuyItem( GhostanoidAssets.MINIGUN_GOOD.ItemId );
		}
		public void BuyGhostplosion()
		{
			// A new good needs both a GhostanoidAssets entry and a method here.
			StoreInventory.BuyItem( GhostanoidAssets.GHOSTPLOSION_GOOD.ItemId );
		}
	}
}
