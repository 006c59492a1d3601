/*
 * Maps a NetworkType to the matching ad adapter singleton, which its Instance method creates and
 * initializes on first request.
 */
using UnityEngine;

public class NetworkFactory
{

    public static IAds Network(NetworkType type, GameObject gameObject)
    {
        if (type == NetworkType.ChartBoost)
            return N_ChartBoost.Instance();

        if (type == NetworkType.UnityAd)
            return N_UnityAds.Instance();

        if (type == NetworkType.StartaApp)
            return N_StartApp.Instance();

        if (type == NetworkType.AppLovin)
            return N_AppLovin.Instance();

        if (type == NetworkType.Ironsorce)
            return N_IronSorce.Instance();

       
        // Every other type falls back to the StartApp adapter, including Orgy from AdsConfig's
        // list.
        return N_StartApp.Instance();

    }
}
