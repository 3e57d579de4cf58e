/*
 * Creates the banner and interstitial clients that carry out the ad work. It always returns the
 * Android implementations, each wired to the listener passed in to receive ad events.
 */
namespace GoogleMobileAds
{
    using Android;
    using Common;

    // This factory class generates an instance of Google Mobile Ads delegated client.
    internal class GoogleMobileAdsClientFactory
    {
        internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener)
        {
            return new AndroidBannerClient(listener);
        }

        internal static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient(
            IAdListener listener)
        {
            return new AndroidInterstitialClient(listener);
        }
    }
}
