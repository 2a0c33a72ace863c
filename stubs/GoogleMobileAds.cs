// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): an ad service is not rebuilt here.
// Each call prints what the ad would do; every load succeeds while online and fails offline, and a
// rewarded video is watched to its end.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class BannerView
    {
        readonly string place;
        public BannerView(string adUnitId, AdSize size, int x, int y) => place = $"at {x},{y}";
        public BannerView(string adUnitId, AdSize size, AdPosition position) => place = "at the " + position.ToString().ToLower();
        /// <summary>
        /// Shows at once with no network check, so a banner appears offline too, unlike the SDK,
        /// which loads it over the network.
        /// </summary>
        public void LoadAd(AdRequest request) => Debug.Log("banner shown " + place);
        public void Hide() => Debug.Log("banner hidden");
        public void Destroy() => Debug.Log("banner destroyed " + place);
    }

    public class InterstitialAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public InterstitialAd(string adUnitId) { }
        public bool IsLoaded() => loaded;
        public void LoadAd(AdRequest request)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("interstitial failed to load");
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
                return;
            }
            loaded = true;
            Debug.Log("interstitial loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public void Show()
        {
            Debug.Log("interstitial opens");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }
        public void Destroy()
        {
            loaded = false;
            Debug.Log("interstitial closed");
        }
    }

    public class RewardBasedVideoAd
    {
        bool loaded;
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdCompleted;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>For the host: a new program start gets a new instance with no handlers.</summary>
        public static void Reset() => Instance = new RewardBasedVideoAd();
        public bool IsLoaded() => loaded;
        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("rewarded video failed to load");
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
                return;
            }
            loaded = true;
            Debug.Log("rewarded video loaded");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Opening, completion and closing all fire at once inside Show, in that order; with the
        /// SDK they come later, as the video plays and is closed.
        /// </summary>
        public void Show()
        {
            loaded = false;
            Debug.Log("rewarded video opens");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Debug.Log("rewarded video watched");
            OnAdCompleted?.Invoke(this, EventArgs.Empty);
            Debug.Log("rewarded video closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
