// Stand-in for the AdMob plug-in (GoogleMobileAds.Api). No ad network is reached: an ad with a
// non-empty ad unit id loads at once, one with an empty id stays unloaded and raises nothing.
// Ads print what they show or hide.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Ignores the app id and sets nothing up, whereas the real MobileAds.Initialize starts the
        /// SDK.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("banner"), SmartBanner = new AdSize("smart banner");

        readonly string name;

        AdSize(string name) => this.name = name;

        public override string ToString() => name;
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => loaded = !string.IsNullOrEmpty(adUnitId);

        public void Show()
        {
            if (loaded)
            {
                Console.WriteLine($"[ad] AdMob {size} shown at the {position.ToString().ToLower()}");
            }
        }

        public void Hide()
        {
            if (loaded)
            {
                Console.WriteLine($"[ad] AdMob {size} hidden");
            }
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => loaded = !string.IsNullOrEmpty(adUnitId);

        public bool IsLoaded() => loaded;

        public void Destroy() => loaded = false;

        /// <summary>An interstitial is shown once; it has to be loaded again after.</summary>
        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Console.WriteLine("[ad] AdMob interstitial shown");
            }
        }
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        bool loaded;

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (!string.IsNullOrEmpty(adUnitId))
            {
                loaded = true;
                // OnAdLoaded fires synchronously inside this call, before LoadAd returns. The real
                // plug-in raises it later, once the ad network answers.
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded() => loaded;

        /// <summary>A shown video plays to its end: opening, started, rewarded, closed.</summary>
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("[ad] AdMob rewarded video shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
