/*
 * Static advertising settings: an ordered list of network types and key strings that the ad
 * classes read. N_IronSorce, for example, passes IronSource to its SDK init.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using StartApp;

public class AdsConfig : MonoBehaviour
{
    /// <summary>
    /// Builds a new list on each call, so a caller can change it without affecting later calls.
    /// UnityAd comes first and Orgy last.
    /// </summary>
    public static List<NetworkType> NetWorks()
    {
        List<NetworkType> network = new List<NetworkType>();
        network.Add(NetworkType.UnityAd);
        network.Add(NetworkType.AppLovin);
        network.Add(NetworkType.Ironsorce);
        network.Add(NetworkType.ChartBoost);
        network.Add(NetworkType.StartaApp);
        network.Add(NetworkType.Orgy);
        return network;
    }
    public static string AirpushAdID = string.Empty;
    public static string AirpushAPIKey = string.Empty;
    public static string FacebookAdID = string.Empty;
    public static string IronSource = "YOUR_IRONSOURCE_APP_KEY";
    
    public static string privacyLink = "https://privacy.example/policy";
}
