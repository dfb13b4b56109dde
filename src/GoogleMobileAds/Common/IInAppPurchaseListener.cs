#if UNITY_ANDROID

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Handles the platform-specific calls.
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Fires the on in app purchase finished event on the client.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Fires the is valid purchase event on the client.
        /// </summary>
        /// <param name="sku">
        /// The product id of the purchase.
        /// </param>
        /// <returns>
        /// <c>true</c> if this instance is valid purchase; otherwise, <c>false</c>.
        /// </returns>
        bool FireIsValidPurchase(string sku);
    }
}
#endif
