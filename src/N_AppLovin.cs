/*
 * Wraps the AppLovin SDK as a lazily created IAds singleton. The first Instance call initializes
 * the SDK, LoadAds preloads an interstitial only when none is ready, and ShowAds shows one.
 */
using UnityEngine;

public class N_AppLovin : IAds
{
    static N_AppLovin _instance;
    public static N_AppLovin Instance()
    {
        if (_instance == null)
        {
            _instance = new N_AppLovin();
            _instance.ini();
        }
        return _instance;
    }

    public void ini()
    {
        AppLovin.InitializeSdk();
    }

    public void LoadAds()
    {
        if (IsAviableIntersitial())
        {
            return;
        }
        AppLovin.PreloadInterstitial();
    }

    public void ShowAds()
    {
        AppLovin.ShowInterstitial();
    }

    public bool IsAviableIntersitial()
    {
        return AppLovin.HasPreloadedInterstitial();
    }
}
