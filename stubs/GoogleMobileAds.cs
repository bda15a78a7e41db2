// Stand-in for the Google Mobile Ads plug-in: a plain ad service that prints what it loads, shows and
// hides, and keeps that state; a loaded interstitial or video shows once, and a rewarded video that is
// shown raises OnAdRewarded. No ad server is reached.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs
    {
        public string Type = "coins";
        public double Amount = 1;
    }

    public class BannerView
    {
        readonly string unitId;
        public bool isShowing { get; private set; }
        public BannerView(string adUnitId, AdSize size, AdPosition position) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) { Console.WriteLine("[ads] banner loaded " + unitId); }
        public void Show() { isShowing = true; Console.WriteLine("[ads] banner shown"); }
        public void Hide() { isShowing = false; Console.WriteLine("[ads] banner hidden"); }
    }

    public class InterstitialAd
    {
        readonly string unitId;
        bool loaded;
        public int timesShown { get; private set; }
        public InterstitialAd(string adUnitId) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; Console.WriteLine("[ads] interstitial loaded " + unitId); }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            timesShown++;
            Console.WriteLine("[ads] interstitial shown");
        }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            Console.WriteLine("[ads] rewarded video loaded " + adUnitId);
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("[ads] rewarded video shown");
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
