/*
 * The contract a platform interstitial client fulfils: create an ad for a unit id, load it, report
 * whether it has loaded, then show or destroy it.
 */
namespace GoogleMobileAds.Common{
	using GoogleMobileAds.Api;
	internal interface IGoogleMobileAdsInterstitialClient {
#region Interstitial client
	void CreateInterstitialAd(string adUnitId);
	void LoadAd(AdRequest request);
	bool IsLoaded();
	void ShowInterstitial();
	void DestroyInterstitial();
#endregion
	}
}
