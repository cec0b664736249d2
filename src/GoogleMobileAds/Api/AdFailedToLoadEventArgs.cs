/*
 * Event data for a failed ad load, carrying the failure message.
 */
#region

using System;

#endregion

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
