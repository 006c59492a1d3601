/*
 * Adapts Chartboost to IAds as a lazily created singleton whose hasAd flag tracks interstitial
 * readiness. The cache callback sets the flag and ShowAds clears it.
 */
using UnityEngine;

public class N_ChartBoost : IAds
{
    static N_ChartBoost _instance;
    public bool hasAd = false;

    public static N_ChartBoost Instance()
    {
        if (_instance == null)
        {
            _instance = new N_ChartBoost();
            _instance.ini();
        }
        return _instance;

    }

    public void ini()
    {
        // Registered once, because ini runs only when the singleton is first created. Every later
        // cache event sets hasAd again, whatever the location.
        ChartboostSDK.Chartboost.didCacheInterstitial += location => hasAd = true;
    }

    public void LoadAds()
    {
        if (IsAviableIntersitial())
        {
            return;
        }
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }

    public void ShowAds()
    {

        hasAd = false;
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);

    }

    public bool IsAviableIntersitial()
    {
        return hasAd;
    }

}
