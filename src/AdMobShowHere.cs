/*
 * Switch for each scene. On start it shows the preloaded banner if chosen. If chosen, it also
 * shows the full-screen ad when this screen type's counter in the shared static list says the ad
 * is due. The banner is hidden again when the component is disabled.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobShowHere : MonoBehaviour {
	public bool ShowBanner;
	public bool ShowInterstitial;
	public AdMobInterstial.InterstialShowWindow interSW;
	// Use this for initialization
	void Start () { 
		AdMobStatic.InitInterstitialsFrequences ();
		if(ShowInterstitial){
			SetInterstitionalFrequency ();
			TryShowInterstitial();
		}
		TryShowBanner ();
	}

	void TryShowInterstitial(){
		if (AdMobStatic.interstitial == null) {
			AdMobStatic.RequestInterstitial ();
		}
				// A single & evaluates every operand, so the visit counter advances or resets even
				// when the ad isn't loaded yet.
				if (AdMobStatic.interstitial.IsLoaded() & ShowInterstitial & ShowInterstitialInThisTime()) {

					AdMobStatic.interstitial.Show ();
					// A shown interstitial is replaced at once by a new request, so an ad is
					// loading for the next due visit.
					AdMobStatic.RequestInterstitial ();

				}
		
	}

	void TryShowBanner(){
		if (ShowBanner) {
			AdMobStatic.bannerView.Show ();
		}
	}


	void SetInterstitionalFrequency(){
		if (!AdMobStatic.InterstitialsFrequences.Exists(arg => arg.ContainsThisInterestial(interSW))) {
			AdMobStatic.InterstitialsFrequences.Add (new AdMobInterstial (interSW));
		}
	}


	bool ShowInterstitialInThisTime(){
		bool to_return=false;
		if (AdMobStatic.InterstitialsFrequences.Find(arg => arg.ContainsThisInterestial(interSW)).CheckRequirementsToShow()) {
			print("found");
			AdMobStatic.InterstitialsFrequences.Find(arg => arg.ContainsThisInterestial(interSW)).ResetViews();
			to_return=true;
		} else {
			print("no int found");
			AdMobStatic.InterstitialsFrequences.Find(arg => arg.ContainsThisInterestial(interSW)).IncreaseViewsBy(1);
			to_return=false;
		}
		return to_return;
	}

	void OnDisable(){
		if (ShowBanner) {
			AdMobStatic.bannerView.Hide ();
		}
	}


}
