using System;
using UnityEngine;

/// <summary>
/// The game's wrapper over the ad network (AdNetwork.Ads): rewarded videos pay in the caller's
/// callback once the video completes, then raise OnPlayerWatchedRewardedVideo.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowRewardedVideo(Action onRewarded)
    {
        AdNetwork.Ads.ShowRewarded(delegate (bool finished)
        {
            // Видео не досмотрено или не загружено - награды нет
            if (!finished)
                return;

            onRewarded();
            DelegatesManager.OnPlayerWatchedRewardedVideo();
        });
    }

    // true - видео реклама готова к показу
    public bool isRewardedAdsLoaded()
    {
        return AdNetwork.Ads.RewardedReady;
    }

    public void ShowInterstitial()
    {
        AdNetwork.Ads.ShowInterstitial();
    }
}
