namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Used to send parameters triggered by an onAdFailedToLoad event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the error message associated with the failed ad loading.
        /// </summary>
        /// <value>The failed ad error message.</value>
        public string Message { get; set; }
    }
}
