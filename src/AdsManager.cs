/*
 * Wraps Google Mobile Ads as one scene instance: Start creates and loads a bottom banner, an
 * interstitial and a rewarded video, then shows or hides the banner according to showInitial. The
 * banner and interstitial show methods do nothing once RunnerDataKeeper reports a purchase.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{
    private void Awake()
    {
        // The first AdsManager to wake becomes instance; any later copy destroys its whole
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    // Use this for initialization
    void Start()
    {

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestBanner();
        RequestInterstitial();
        RequestRewardBasedVideo();

        if (showInitial == false)
        {
            HideBanner();
        }
        else
        {
            ShowBanner();
        }
    }

    private void RequestBanner()
    {
        bannerView = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    private void RequestRewardBasedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, rewardedAdUnitId);
    }

    public void ShowVideo()
    {
        // Rewarded video skips the purchase check, so it stays available after ad removal. A video
        // plays once, so the next one is requested straight away.
        rewardBasedVideo.Show();
        RequestRewardBasedVideo();
    }

    public void ShowBanner()
    {
        // HideBanner has no purchase check, so the banner can always be hidden but is only shown
        // before a purchase.
        if (RunnerDataKeeper.instance.purchased == false)
        {
            bannerView.Show();
        }
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }

    public void ShowInterstitial()
    {
        if (RunnerDataKeeper.instance.purchased == false)
        {
            interstitial.Show();
            // An interstitial shows once, so a fresh one is created and loaded for the next call.
            RequestInterstitial();
        }
    }

    public BannerView bannerView;
    public InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Public so the IDs can be set per instance; empty by default.
    /// </summary>
    public string bannerAdUnitId = string.Empty;
    public string interstitialAdUnitId = string.Empty;
    public string rewardedAdUnitId = string.Empty;

    public bool showInitial;
    public static AdsManager instance;
}
