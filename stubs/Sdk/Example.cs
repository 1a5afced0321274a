// Stand-in for the ad SDK's Example bridge (no ad network here): loading and banners are logged;
// a reward ad shows nothing and pays its reward at once, as a finished ad would.
using System;
using UnityEngine;

public class Example
{
    public static readonly Example Instance = new Example();

    public void LoadOpenScreenAdvertising() => Debug.Log("Ad: load open-screen ad");
    public void LoadExpressBannerAd() => Debug.Log("Ad: load express banner ad");
    public void LoadRewardAd() => Debug.Log("Ad: load reward ad");
    public void ShowExpressBannerAd() => Debug.Log("Ad: show express banner ad");
    public void CloseBanner() => Debug.Log("Ad: close banner");

    public void ShowRewardAd(Action onReward)
    {
        Debug.Log("Ad: reward ad finished (none shown)");
        onReward?.Invoke();
    }
}
