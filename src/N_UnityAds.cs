/*
 * Adapts Unity Ads to IAds as a singleton with no setup or load step of its own. Readiness comes
 * only from Advertisement.IsReady, which is stored in hasAd on every check.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class N_UnityAds : IAds
{
    static N_UnityAds _instance;
    public static N_UnityAds Instance()
    {
        if (_instance == null)
        {
            _instance = new N_UnityAds();
            _instance.ini();
        }
        return _instance;
    }

    public void ini()
    {

    }

    public void LoadAds()
    {
        
    }

    public void ShowAds()
    {
        Advertisement.Show();
    }

	
	
	private bool hasAd = false;
    public bool IsAviableIntersitial()
    {
        hasAd = Advertisement.IsReady();
		return hasAd;
    }
}
