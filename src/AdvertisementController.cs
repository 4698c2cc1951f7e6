/*
 * Runs rewarded ads through the Example component and grants the prize afterwards. Awake publishes
 * the instance as ADC, keeps it alive across scenes and starts loading an ad after two seconds.
 * AdvertisementCache marks an ad ready and calls the shop and battle callbacks.
 * PlayerAdvertisement shows a ready ad and stores the reward action. Award runs that action,
 * disposes of the ad and loads the next one after two seconds.
 */
using UnityEngine;
using System;
/*
 * 处理广告事件并执行事件
 */
public class AdvertisementController : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so the last instance to wake is the one used.
    /// </summary>
    public static AdvertisementController ADC;

    public bool  cacheSuccess = false;
    public Example example;
    public Action action;
    public Action cacheA;
    public Action cacheB;
    public Action cacheC;
    void Awake()
    {
        ADC = this;
        //使这个物体不随="场景切换"而清除
        DontDestroyOnLoad(gameObject);
        //预加载广告
        Invoke("LoadAdvertisement", 2f);
        // Empty delegates let AdvertisementCache call them before any screen has registered.
        cacheA = () => { };
        cacheB = () => { };

    }

    /// <summary>
    /// 缓存之后需要做的事件
    /// </summary>
    public void LoadAdvertisementDisplay(AdvertisingCategory category, Action callback)
    {
        // Only the shop and battle categories store a callback, and each registration replaces the
        // previous one; the other categories are ignored.
        switch (category)
        {
            case AdvertisingCategory.主界面广告:
                break;
            case AdvertisingCategory.商店广告:
                cacheA = callback;
                break;
            case AdvertisingCategory.战斗广告:
                cacheB = callback;
                break;
            case AdvertisingCategory.结算广告:
                break;
            default:
                break;
        }
        
    }
    /// <summary>
    /// 广告加载成功
    /// </summary>
    public void AdvertisementCache()
    {
        cacheSuccess = true;
        cacheA();
        cacheB();
    }
    /// <summary>
    /// 加载广告
    /// </summary>
    public void LoadAdvertisement() {
        example.LoadExpressRewardAd();
    }
    /// <summary>
    /// 玩家主动观看广告
    /// </summary>
    public void PlayerAdvertisement(System.Action act) {
        if (cacheSuccess)
        {
           
            // The flag is cleared before showing, so a second request goes to the else branch
            // until a new load succeeds.
            cacheSuccess = false;
            action = act;
            example.ShowExpressRewardAd();
            GlobalManager.AdvertisingTime = Time.time;
        }
        else
        {
            TipsUtils.DisplayTips("暂无广告！", 1f);
            example.LoadExpressRewardAd();
        }
    }
    /// <summary>
    /// 颁发奖励
    /// </summary>
    public void Award()
    {
        //发放奖励
        TipsUtils.DisplayTips("发放广告奖励", 1f);
        // Runs the action stored by the last PlayerAdvertisement; until then it is null.
        action();
        //销毁广告
        example.DisposeAds();
        //继续加载广告
        Invoke("LoadAdvertisement", 2f);
    }
}
