/*
 * The ad SDK's rewarded-ad component that AdvertisementController drives: it loads, shows and
 * disposes of the express reward ad.
 */
using UnityEngine;

public class Example : MonoBehaviour
{
    public void LoadExpressRewardAd()
    {
    }

    public void ShowExpressRewardAd()
    {
    }

    public void DisposeAds()
    {
    }
}
