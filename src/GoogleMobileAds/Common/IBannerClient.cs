using GoogleMobileAds.Api;

using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Per-platform banner contract. Only OnAdFailedToLoad carries AdFailedToLoadEventArgs; the
    /// other events pass plain EventArgs.
    /// </summary>
    internal interface IBannerClient
    {
        // Arg: EventArgs
        event EventHandler<EventArgs> OnAdLoaded;

        // Arg: AdFailedToLoadEventArgs
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Arg: EventArgs
        event EventHandler<EventArgs> OnAdOpening;

        // Arg: EventArgs
        event EventHandler<EventArgs> OnAdClosed;

        // Arg: EventArgs
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Create an instance of banner client by loading the corresponding IBannerView from client
        // and return its address.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Calls the client to load an ad.
        void LoadAd(AdRequest request);

        // Calls the client to show the ad.
        void ShowBannerView();

        // Calls the client to hide the ad.
        void HideBannerView();

        // Destroys the banner view, remove it.
        void DestroyBannerView();
    }
}
