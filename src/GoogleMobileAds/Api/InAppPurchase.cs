using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Purchase handed to a custom processor, which reports the outcome through RecordResolution.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }

    public interface ICustomInAppPurchaseProcessor
    {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// Default processor. IsValidPurchase decides which SKUs it handles, and completed purchases
    /// arrive through ProcessCompletedInAppPurchase.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);

        string AndroidPublicKey { get; }
    }

    public interface IInAppPurchaseResult
    {
        string ProductId { get; }

        void FinishPurchase();
    }

    /// <summary>
    /// Failure is 0, so an unset resolution reads as Failure.
    /// </summary>
    public enum PurchaseResolutionType
    {
        Failure,        // Could not verify the transaction (request error or unknown purchase). 
        Success,
        Cancelled,      // IAP was cancelled, abort
        InvalidProduct  // ProductId was invalid, this is a permanent failed state and a ProductId must be obtained from the callback.
    }
}
