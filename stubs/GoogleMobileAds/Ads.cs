// Stand-in of the Google Mobile Ads SDK's classes that the project lacks (not the SDK's code): a
// plain ad network. A request fills at once and a shown rewarded video plays to its end. The
// environment variable ADS_FILL=none makes every request fail to load, ADS_FILL=skip makes a
// rewarded video close before its end. It prints one line when it shows or hides an ad.
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd { }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }

        /// <summary>Whether the network fills a request now; raises failed with a message when it does not.</summary>
        internal static bool Fill(object sender, EventHandler<AdFailedToLoadEventArgs> failed)
        {
            if (Environment.GetEnvironmentVariable("ADS_FILL") != "none") return true;
            failed?.Invoke(sender, new AdFailedToLoadEventArgs { Message = "No fill" });
            return false;
        }
    }

    public class BannerView
    {
        readonly AdPosition position;
        bool loaded, shown;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }
        public void LoadAd(AdRequest request) => loaded = AdRequest.Fill(this, OnAdFailedToLoad);

        public void Show()
        {
            if (!loaded || shown) return;
            shown = true;
            Console.WriteLine("[ads] banner shown at " + position);
        }

        public void Hide()
        {
            if (!shown) return;
            shown = false;
            Console.WriteLine("[ads] banner hidden");
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = AdRequest.Fill(this, OnAdFailedToLoad);
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("[ads] interstitial shown");
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        bool loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId) => loaded = AdRequest.Fill(this, OnAdFailedToLoad);
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            bool skip = Environment.GetEnvironmentVariable("ADS_FILL") == "skip";
            Console.WriteLine(skip ? "[ads] rewarded video shown, closed before its end" : "[ads] rewarded video shown to its end");
            if (!skip) OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
