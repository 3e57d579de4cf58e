/*
 * Stand-in for the Google Mobile Ads plug-in's front: ad sizes, requests, the banner and the
 * interstitial. Each ad gets its client from GoogleMobileAdsClientFactory, hands every call on to
 * it, and raises an event for each listener call the client makes.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {

	public class AdSize {
		public static readonly AdSize Banner = new AdSize(320, 50);
		public int Width, Height;
		public AdSize(int width, int height) {
			Width = width;
			Height = height;
		}
	}

	public class AdRequest {
		public List<string> Keywords;
		public bool? TagForChildDirectedTreatment;

		public class Builder {
			/// <summary>
			/// Build hands back this one request, so keywords added after Build still reach it. The
			/// plug-in's Build makes a fresh AdRequest each time.
			/// </summary>
			AdRequest request = new AdRequest { Keywords = new List<string>() };
			public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { request.TagForChildDirectedTreatment = tag; return this; }
			public AdRequest Build() { return request; }
		}
	}

	/* The events every ad raises from its client's listener calls. */
	public abstract class AdEvents : IAdListener {
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		void IAdListener.FireAdLoaded() { AdLoaded?.Invoke(this, EventArgs.Empty); }
		void IAdListener.FireAdFailedToLoad(string message) { AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message }); }
		void IAdListener.FireAdOpened() { AdOpened?.Invoke(this, EventArgs.Empty); }
		void IAdListener.FireAdClosing() { AdClosing?.Invoke(this, EventArgs.Empty); }
		void IAdListener.FireAdClosed() { AdClosed?.Invoke(this, EventArgs.Empty); }
		void IAdListener.FireAdLeftApplication() { AdLeftApplication?.Invoke(this, EventArgs.Empty); }
	}

	public class BannerView : AdEvents {
		IGoogleMobileAdsBannerClient client;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsBannerClient(this);
			client.CreateBannerView(adUnitId, adSize, position);
		}
		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
	}

	public class InterstitialAd : AdEvents {
		IGoogleMobileAdsInterstitialClient client;

		public InterstitialAd(string adUnitId) {
			client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsInterstitialClient(this);
			client.CreateInterstitialAd(adUnitId);
		}
		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public bool IsLoaded() { return client.IsLoaded(); }
		public void Show() { client.ShowInterstitial(); }
	}
}
