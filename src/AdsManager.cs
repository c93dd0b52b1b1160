using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The game's ads through the Google Mobile Ads SDK: a banner at the bottom, an interstitial and a
/// rewarded video. The first one keeps itself across scenes; one met in a later scene goes.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    public string bannerId, interstitialId, rewardedId;
    public string storeUrl;
    BannerView banner;
    InterstitialAd interstitial;
    RewardBasedVideoAd rewardedVideo;
    Action success, skipped;
    bool rewarded;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        banner = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        banner.LoadAd(new AdRequest.Builder().Build());
        rewardedVideo = RewardBasedVideoAd.Instance;
        rewardedVideo.OnAdRewarded += HandleRewarded;
        rewardedVideo.OnAdClosed += HandleClosed;
        RequestInterstitial();
        RequestRewardedVideo();
    }

    void OnDestroy()
    {
        if (rewardedVideo == null)
            return;
        rewardedVideo.OnAdRewarded -= HandleRewarded;
        rewardedVideo.OnAdClosed -= HandleClosed;
    }

    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    void RequestRewardedVideo()
    {
        rewardedVideo.LoadAd(new AdRequest.Builder().Build(), rewardedId);
    }

    public void ShowBanner()
    {
        banner.Show();
    }

    public void HideBanner()
    {
        banner.Hide();
    }

    public void ShowAdmobAd()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        RequestInterstitial();
    }

    public void ShowUnityAd()
    {
        ShowAdmobAd();
    }

    public void ShowHeyzapAd()
    {
        ShowAdmobAd();
    }

    public bool IsRewardedRady()
    {
        return rewardedVideo.IsLoaded();
    }

    /// <summary>
    /// Calls success when the video is watched to its reward, skipped when it closes before, and
    /// failed when none is loaded.
    /// </summary>
    public void ShowAdRewardedVideo(Action success, Action failed, Action skipped)
    {
        if (!rewardedVideo.IsLoaded())
        {
            failed();
            RequestRewardedVideo();
            return;
        }
        this.success = success;
        this.skipped = skipped;
        rewarded = false;
        rewardedVideo.Show();
    }

    void HandleRewarded(object sender, Reward reward)
    {
        rewarded = true;
        success();
    }

    void HandleClosed(object sender, EventArgs args)
    {
        if (!rewarded)
            skipped();
        RequestRewardedVideo();
    }

    public void Rate()
    {
        Application.OpenURL(storeUrl);
    }
}
