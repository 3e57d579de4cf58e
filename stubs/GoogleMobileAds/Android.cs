/*
 * Stand-in for the device's ad SDK behind the Google Mobile Ads plug-in, which isn't here. The
 * clients keep the ad unit and the loaded and shown state, report each load at once to their
 * listener, and log what they do.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Android {

	internal abstract class AndroidAdClient {
		protected IAdListener listener;
		protected string adUnitId;
		public bool loaded, shown;

		protected AndroidAdClient(IAdListener listener) { this.listener = listener; }

		protected void Log(string what) { Debug.Log("Ads: " + GetType().Name + " " + adUnitId + " " + what); }

		public void LoadAd(AdRequest request) {
			Log("load, keywords [" + string.Join(", ", request.Keywords) + "], child-directed " + request.TagForChildDirectedTreatment);
			loaded = true;
			listener.FireAdLoaded();
		}
	}

	internal class AndroidBannerClient : AndroidAdClient, IGoogleMobileAdsBannerClient {
		public AndroidBannerClient(IAdListener listener) : base(listener) { }

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
			Log("created, " + adSize.Width + "x" + adSize.Height + " at " + position);
		}
		public void ShowBannerView() { shown = true; Log("shown"); }
		public void HideBannerView() { shown = false; Log("hidden"); }
		public void DestroyBannerView() { loaded = shown = false; Log("destroyed"); }
	}

	internal class AndroidInterstitialClient : AndroidAdClient, IGoogleMobileAdsInterstitialClient {
		public AndroidInterstitialClient(IAdListener listener) : base(listener) { }

		public void CreateInterstitialAd(string adUnitId) { this.adUnitId = adUnitId; Log("created"); }
		public bool IsLoaded() { return loaded; }
		public void ShowInterstitial() {
			if(!loaded) return;
			shown = true;
			listener.FireAdOpened();
			Log("shown");
		}
		public void DestroyInterstitial() { loaded = shown = false; Log("destroyed"); }
	}
}
