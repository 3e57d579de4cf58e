/*
 * Holds the single interstitial, the banner and the per-screen visit counters as static fields
 * shared by every scene, and builds their ad requests. Each request call replaces the previous ad
 * object with a new one and starts loading it. The banner is hidden right after loading starts, so
 * screens show it only on demand.
 */
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;


public class AdMobStatic : MonoBehaviour {
	public static InterstitialAd interstitial;	
	public static BannerView bannerView;
	public static List<AdMobInterstial> InterstitialsFrequences;


	public static void InitInterstitialsFrequences(){
		if (InterstitialsFrequences == null) {
			InterstitialsFrequences = new List<AdMobInterstial>();
		}
	}


	public static void RequestInterstitial()
	{
		string adUnitId = AdMobIds.AndroidInterstitial;

		interstitial = new InterstitialAd(adUnitId);
		interstitial.LoadAd(createAdRequest());
	}


	public static void RequestBanner (AdSize Size , AdPosition Position)
	{
		string adUnitId = AdMobIds.AndroidBanner;

		// Create a banner at the given position.
		bannerView = new BannerView(adUnitId, Size, Position);
		// Load a banner ad.
        bannerView.LoadAd(createAdRequest());
        bannerView.Hide();
	}

	public static AdRequest createAdRequest()
	{
		// Every request carries the "game" keyword and is marked as not child-directed.
		return new AdRequest.Builder()
				.AddKeyword("game")
				.TagForChildDirectedTreatment(false)
				.Build();
	}
}
public class AdMobIds{

	public static string iOSInterstitial = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
	public static string iOSBanner = "YOUR_IOS_BANNER_AD_UNIT_ID";

	public static string AndroidInterstitial = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
	public static string AndroidBanner ="YOUR_ANDROID_BANNER_AD_UNIT_ID";

}
