// Stand-in for the Google Mobile Ads plug-in (an ad service): no network and no ads. Each request
// is logged; Show stands for the player watching the interstitial and closing it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

    public class AdSize {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest {
        public class Builder {
            public AdRequest Build() {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs {
        public string Message;
    }

    public class BannerView {
        string adUnitId;
        AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
            this.adUnitId = adUnitId;
            this.position = position;
        }
        public void LoadAd(AdRequest request) {
            Debug.Log("ad: banner " + adUnitId + " requested at " + position);
        }
    }

    public class InterstitialAd {
        string adUnitId;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) {
            this.adUnitId = adUnitId;
        }
        public void LoadAd(AdRequest request) {
            Debug.Log("ad: interstitial " + adUnitId + " requested");
        }
        public void Show() {
            Debug.Log("ad: interstitial " + adUnitId + " shown and closed");
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
        public void Destroy() { }
    }
}
