/*
 * Adapts IronSource interstitials to IAds as a lazily created singleton. The first Instance call
 * initializes the agent for the interstitial unit only, using the app key from AdsConfig.
 * Readiness is asked of the agent on each call rather than cached.
 */
using UnityEngine;

public class N_IronSorce : IAds
{
    static N_IronSorce _instance;
    public static N_IronSorce Instance()
    {
        if (_instance == null)
        {
            _instance = new N_IronSorce();
            _instance.ini();
        }
        return _instance;
    }

    public void ini()
    {
        IronSource.Agent.init(AdsConfig.IronSource, IronSourceAdUnits.INTERSTITIAL);
    }

    public void LoadAds()
    {
        if (IsAviableIntersitial())
        {
            return;
        }
        IronSource.Agent.loadInterstitial();
    }

    public void ShowAds()
    {
        IronSource.Agent.showInterstitial();
    }

    public bool IsAviableIntersitial()
    {
        return IronSource.Agent.isInterstitialReady();
    }
}
