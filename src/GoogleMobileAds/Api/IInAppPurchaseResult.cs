#if UNITY_ANDROID

using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the result of an In-App Purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Finishes the purchase.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the product identification.
        /// </summary>
        /// <value>
        /// The product identification.
        /// </value>
        string ProductId { get; }
    }
}
#endif
