/*
 * The contract a platform banner client fulfils: create a banner for an ad unit, size and
 * position, load it, then show, hide or destroy it.
 */
namespace GoogleMobileAds.Common{
	using GoogleMobileAds.Api;
	internal interface IGoogleMobileAdsBannerClient {
#region Banner client
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
		void LoadAd(AdRequest request);
		void ShowBannerView();
		void HideBannerView();
		void DestroyBannerView();
#endregion
	}
}
