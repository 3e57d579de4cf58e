/*
 * On start, gives 500 coins, two enlargers and one fireball, but only while the PlayerPrefs flag
 * is missing.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;


namespace Soomla.Store.Ghostanoid
{
	public class FIRST_TIME_GIFT : MonoBehaviour
	{

		// Use this for initialization
		void Start () 
		{
			if( !PlayerPrefs.HasKey( "FIRST_TIME_GIFT_GIVEN" ) )
			{			
				StoreInventory.GiveItem( GhostanoidAssets.COIN_CURRENCY.ItemId, 500 );
				StoreInventory.GiveItem( GhostanoidAssets.ENLARGER_GOOD.ItemId, 2 );
				StoreInventory.GiveItem( GhostanoidAssets.FIREBALL_GOOD.ItemId,1 );		
				
				// The flag is set after the gifts, and only its presence is checked, never its
				// value.
				PlayerPrefs.SetInt( "FIRST_TIME_GIFT_GIVEN", 1 );
			}
		}
	}
}
