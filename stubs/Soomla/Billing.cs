/*
 * Stand-in for the app store's billing service, which isn't here. Every market purchase is
 * answered unpaid, so nothing is given; only a test may set paid.
 */
using UnityEngine;

namespace Soomla.Store {

	public static class Billing {
		public static bool paid = false;

		internal static bool Purchase(MarketItem item) {
			if(!paid) Debug.Log("Billing: " + item.ProductId + " (" + item.Price + ") not paid; nothing given");
			return paid;
		}
	}
}
