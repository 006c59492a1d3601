using UnityEngine;

public class Monotization
{
    /// <summary>
    /// Loads every network of AdsConfig.NetWorks(), unless the ads are removed.
    /// </summary>
    public static void LoadAds()
    {
        if (PlayerPrefs.GetInt("productPurchased") == 1)
            return;

        foreach (NetworkType type in AdsConfig.NetWorks())
            NetworkFactory.Network(type, null).LoadAds();
    }

    /// <summary>
    /// Shows the first network, in AdsConfig's order, whose interstitial is ready.
    /// </summary>
    public static void ShowAds()
    {
        if (PlayerPrefs.GetInt("productPurchased") == 1)
            return;

        foreach (NetworkType type in AdsConfig.NetWorks())
        {
            IAds ads = NetworkFactory.Network(type, null);
            if (ads.IsAviableIntersitial())
            {
                ads.ShowAds();
                return;
            }
        }
    }
}
