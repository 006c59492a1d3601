// Stand-ins for the ad SDKs: Unity Ads (UnityEngine.Advertisements), AppLovin, Chartboost
// (ChartboostSDK), IronSource and StartApp. No ad service is reached: each network holds one
// interstitial that a load makes ready and a show logs and clears.
using System;
using UnityEngine;

class Interstitial
{
    internal bool ready;

    internal void Show(string network)
    {
        if (ready)
            Debug.Log(network + ": interstitial shown");
        ready = false;
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        // The game never loads Unity Ads itself: an ad is ready while this holds.
        public static bool ready = true;
        public static bool IsReady() => ready;
        public static void Show() => Debug.Log("UnityAds: interstitial shown");
    }
}

public static class AppLovin
{
    static Interstitial ad = new Interstitial();
    public static void InitializeSdk() { }
    public static void PreloadInterstitial() => ad.ready = true;
    public static bool HasPreloadedInterstitial() => ad.ready;
    public static void ShowInterstitial() => ad.Show("AppLovin");
}

public static class IronSourceAdUnits
{
    public static string INTERSTITIAL = "interstitial";
}

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();
    Interstitial ad = new Interstitial();
    public void init(string appKey, params string[] adUnits) { }
    public void loadInterstitial() => ad.ready = true;
    public bool isInterstitialReady() => ad.ready;
    public void showInterstitial() => ad.Show("IronSource");
}

namespace ChartboostSDK
{
    public enum CBLocation
    {
        Default
    }

    public static class Chartboost
    {
        static Interstitial ad = new Interstitial();
        public static event Action<CBLocation> didCacheInterstitial;

        public static void cacheInterstitial(CBLocation location)
        {
            ad.ready = true;
            didCacheInterstitial?.Invoke(location);
        }

        public static void showInterstitial(CBLocation location) => ad.Show("Chartboost");
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public interface AdEventListener
        {
            void onReceiveAd();
        }

        public interface AdDisplayListener
        {
        }

        static Interstitial ad = new Interstitial();
        public static void init() { }

        public static void loadAd(AdEventListener listener)
        {
            ad.ready = true;
            listener.onReceiveAd();
        }

        public static void showAd(AdDisplayListener listener) => ad.Show("StartApp");
    }
}
