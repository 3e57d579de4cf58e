namespace GoogleMobileAds.Common
{
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad request loaded an ad. This will always be called before things like
        /// OnAdOpened.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed to load.
        /// </summary>
        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        /// <summary>
        /// Called just before dismissing a full screen view.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the user returned from the app after an ad has been clicked.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when an ad leaves the application (for example, to go to the browser).
        /// </summary>
        void FireAdLeftApplication();
    }
}
