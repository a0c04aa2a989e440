namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Per the comments on each member, FireAdClosing comes as the ad is about to close, and
    /// FireAdClosed as the user returns to the app.
    /// </summary>
    internal interface IAdListener
    {
        // Called when an ad is successfully received.
        void FireAdLoaded();

        // Called when an ad request failed.
        void FireAdFailedToLoad(string message);

        // Called when an ad opens an overlay that covers the screen.
        void FireAdOpened();

        // Called when the user is about to leave the application.
        void FireAdLeftApplication();

        // Called when an ad is about to be close.
        void FireAdClosing();
        
        // Called when the user is about to return to the application after
        // clicking on an ad.
        void FireAdClosed();
    }
}
