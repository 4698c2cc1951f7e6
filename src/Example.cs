/*
 * The game's bridge to the ad SDK for rewarded ads, driven by AdvertisementController: it loads
 * an express reward ad, shows it, and disposes of it. The SDK's callbacks come back here: a
 * loaded ad tells the controller it is cached (AdvertisementCache), and an ad closed after being
 * watched grants the reward (Award).
 */
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;

public class Example : MonoBehaviour, IExpressAdListener, IInteractionAdInteractionListener
{
    private AdNative adNative = new AdNative();
    private ExpressAd rewardAd;

    /// <summary>
    /// 加载激励广告
    /// </summary>
    public void LoadExpressRewardAd()
    {
        adNative.LoadExpressAd(AdSlotType.RewardVideo, this);
    }

    /// <summary>
    /// 播放激励广告
    /// </summary>
    public void ShowExpressRewardAd()
    {
        if (rewardAd != null)
        {
            rewardAd.SetExpressInteractionListener(this);
            rewardAd.ShowExpressAd();
        }
    }

    /// <summary>
    /// 销毁广告
    /// </summary>
    public void DisposeAds()
    {
        if (rewardAd != null)
        {
            rewardAd.Dispose();
            rewardAd = null;
        }
    }

    public void OnError(int code, string message)
    {
        Debug.LogError("广告加载失败：" + code + " " + message);
    }

    public void OnExpressAdLoad(List<ExpressAd> ads)
    {
        rewardAd = ads.Count > 0 ? ads[0] : null;
        if (rewardAd != null)
        {
            AdvertisementController.ADC.AdvertisementCache();
        }
    }

    public void OnAdShow()
    {
    }

    public void OnAdClicked()
    {
    }

    /// <summary>
    /// 看完广告后发放奖励
    /// </summary>
    public void OnAdDismiss()
    {
        AdvertisementController.ADC.Award();
    }
}
