/*
 * Event data holding the text message that explains why an ad failed to load.
 */
using System;

namespace GoogleMobileAds.Api
{
    /// <summary> Defines delegate for events that need to report the reason for the error.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public String Message { get; set; }
    }
}
