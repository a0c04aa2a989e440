/*
 * Lets app code validate a purchase SKU, receive finished purchases and supply the Android key.
 */
namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler
    {
        string AndroidPublicKey { get; }

        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);
    }
}
