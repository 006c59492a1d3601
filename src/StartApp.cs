/*
 * Adapts the StartApp SDK to IAds as a lazily created singleton. A load listener sets the public
 * hasAd flag when an ad arrives, LoadAds requests one only while none is held, and ShowAds clears
 * the flag before displaying.
 */
using UnityEngine;
using StartApp;

public class N_StartApp : IAds
{
    static N_StartApp _instance;
    public static N_StartApp Instance()
    {
        if (_instance == null)
        {
            _instance = new N_StartApp();
            _instance.ini();
        }
        return _instance;
    }

    public void ini()
    {
        StartAppWrapper.init();
    }
    /// <summary>
    /// Each listener is created once per instance and reused for every load and show call.
    /// </summary>
    private StartAppWrapper.AdEventListener LoadLisner = new startAppLoadAdsCallBacks();
    private StartAppWrapper.AdDisplayListener ShowLisner = new startAppDisplayAdsCallBacks();

    public void LoadAds()
    {
        if (IsAviableIntersitial())
        {
            return;
        }
        StartAppWrapper.loadAd(LoadLisner);
    }

    public void ShowAds()
    {
        hasAd = false;
        StartAppWrapper.showAd(ShowLisner);
    }

    public bool hasAd = false;
    public bool IsAviableIntersitial()
    {
        return hasAd;
    }


}


class startAppLoadAdsCallBacks : StartAppWrapper.AdEventListener
{
    public void onReceiveAd()
    {
        // _instance is assigned before ini runs, so Instance here returns the same adapter that
        // requested the load.
        N_StartApp.Instance().hasAd = true;
    }
    /// <summary>
    /// A failed load leaves hasAd false, so the next LoadAds call requests again.
    /// </summary>
    public void onFailedToReceiveAd() { }
}
class startAppDisplayAdsCallBacks : StartAppWrapper.AdDisplayListener
{
    public void adHidden() { }
    public void adDisplayed() { }
    public void adClicked() { }
}
