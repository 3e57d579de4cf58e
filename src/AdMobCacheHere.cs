/*
 * Requests the interstitial and a hidden banner once when the object wakes, and keeps the object
 * alive across scene loads.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobCacheHere : MonoBehaviour {
	//banner
	public AdPosition BannerPosition = AdPosition.Bottom;
	public AdSize BannerSize = AdSize.Banner;

	void Awake(){
		RequestAdData ();
		DontDestroyOnLoad (gameObject);
	}


	public void RequestAdData()
	{
		//interstitial
		AdMobStatic.RequestInterstitial ();

		//banner
		AdMobStatic.RequestBanner (BannerSize, BannerPosition);
	}
}
