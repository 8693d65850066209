// Stand-in for the ConsoliAds ad service: it shows no ad and logs what it would show. It answers
// that no rewarded video is available unless a test's own call made one ready.
using System;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public enum BannerPos { TOP }
    public static event Action onRewardedVideoAdCompletedEvent;
    bool rewardedVideoReady;

    public static ConsoliAds Instance => FindObjectOfType<ConsoliAds>() ?? new GameObject("ConsoliAds").AddComponent<ConsoliAds>();

    public void ShowBanner(BannerPos position) => Debug.Log("ConsoliAds: banner at " + position);
    public void ShowInterstitial() => Debug.Log("ConsoliAds: interstitial");
    public void ShowInterstitial(int placement) => Debug.Log("ConsoliAds: interstitial at placement " + placement);
    public bool IsRewardedVideoAvailable(int placement) => rewardedVideoReady;

    // The video is watched to its end at once, which raises the completed event.
    public void ShowRewardedVideo(int placement)
    {
        if (!rewardedVideoReady) return;
        rewardedVideoReady = false;
        Debug.Log("ConsoliAds: rewarded video at placement " + placement);
        onRewardedVideoAdCompletedEvent?.Invoke();
    }

    // For the host's part only: a test's own call makes one rewarded video ready.
    public void LoadRewardedVideo() => rewardedVideoReady = true;
}

namespace ConsoliLib
{
    public class ConsoliConstants
    {
        public enum ADZONETYPE { REWARDED = 2 }
    }
}
