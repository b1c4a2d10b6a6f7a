// Stand-in for the ads and in-app purchase manager (banner, interstitial, rate-us pop-up, rewarded
// videos, billing). No ad network or store is here: each request prints what was asked, a rewarded
// video is reported watched to its end, and a purchase always answers unpaid.
using System;
using UnityEngine;

public enum RewardType
{
    Cash
}

public enum RewardVideoResults
{
    Complate
}

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    public event Action<bool, string> OnItemPurchased;
    public event Action<RewardVideoResults, RewardType, int> OnRewardedVideoCallBack;

    void Awake()
    {
        Instance = this;
    }

    public void SetCanvas(GameObject canvas)
    {
    }

    public void ShowBanner()
    {
        Debug.Log("Ads: banner shown");
    }

    public void OnGameFail()
    {
        Debug.Log("Ads: interstitial shown");
    }

    public void ShowRateUsPopUp()
    {
        Debug.Log("Ads: rate-us pop-up shown");
    }

    public void PurchaseProduct(string productId)
    {
        Debug.Log("Billing: purchase of " + productId + " asked, answered unpaid");
        OnItemPurchased?.Invoke(false, productId);
    }

    public bool hasUnityAds_RewardedVideo()
    {
        return false;
    }

    public void ShowUnityAds_RewardedVideo(RewardType rewardType, int amount)
    {
        Debug.Log("Ads: Unity Ads rewarded video shown");
        OnRewardedVideoCallBack?.Invoke(RewardVideoResults.Complate, rewardType, amount);
    }

    public void ShowAdmobRewardedVideo(RewardType rewardType, int amount)
    {
        Debug.Log("Ads: AdMob rewarded video shown");
        OnRewardedVideoCallBack?.Invoke(RewardVideoResults.Complate, rewardType, amount);
    }
}
