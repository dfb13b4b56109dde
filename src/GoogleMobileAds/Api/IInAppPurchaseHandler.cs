#if UNITY_ANDROID

using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handles receiving and validating an In-App Purchase.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Called when an In-App Purchase is finished.
        /// </summary>
        /// <param name="result">
        /// The result of the In-App Purchase.
        /// </param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Indicated whether in-app purchase is valid.
        /// </summary> 
        /// <param name="sku">
        /// Product identification.
        /// </param>
        /// <returns>
        /// <c>true</c> if valid; <c>false</c> otherwise.
        /// </returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the android public key.
        /// </summary>
        /// <value>
        /// The android public key.
        /// </value>
        string AndroidPublicKey { get; }
    }
}
#endif
