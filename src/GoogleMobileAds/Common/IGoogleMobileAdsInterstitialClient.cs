/*
 * Interstitial ad client: created from a unit id, loaded with a request, checked with IsLoaded,
 * shown and destroyed, with purchase events going to a listener.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}
