/*
 * Drives the battle and mainGamePlay scenes through Game's Open and Do helpers. It checks which ad
 * networks load and show interstitials, how the remove-ads purchase and restore fare against a
 * store that declines, and what ProcessPurchase does with each product id, reading outcomes from
 * the shared log, PlayerPrefs and the scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;
using static Game;

public class AdsTests
{
    [Fact]
    public void StartLoadsEveryNetworkAndAnAdComesFromTheFirstReadyOne()
    {
        // Unity Ads is marked not ready, so the pause has to fall back to another network; the
        // finally block sets the static back so that later tests find it ready.
        Advertisement.ready = false;
        try
        {
            Open("battle");
            Do("click GameManager StartGame", "click GameManager Pause");
            Assert.Contains("AppLovin: interstitial shown", log);
            // The network that showed is spent, while the three others loaded at start are still
            // ready.
            Assert.False(N_AppLovin.Instance().IsAviableIntersitial());
            Assert.True(N_IronSorce.Instance().IsAviableIntersitial() && N_ChartBoost.Instance().IsAviableIntersitial() && N_StartApp.Instance().IsAviableIntersitial());
            Do("click GameManager Resume", "click GameManager Pause");
            // The second pause shows one more interstitial, two in all.
            Assert.Equal(2, log.FindAll(l => l.EndsWith("interstitial shown")).Count);
        }
        finally
        {
            Advertisement.ready = true;
        }
    }

    [Fact]
    public void StartAppAndChartboostAreReadyAfterALoadAndNotAfterTheirShow()
    {
        Open("battle");
        foreach (IAds ads in new IAds[] { N_StartApp.Instance(), N_ChartBoost.Instance() })
        {
            ads.LoadAds();
            Assert.True(ads.IsAviableIntersitial());
            ads.ShowAds();
            Assert.False(ads.IsAviableIntersitial());
        }
        Assert.Equal(new[] { "StartApp: interstitial shown", "Chartboost: interstitial shown" }, log.FindAll(l => l.EndsWith("shown")));
    }

    [Fact]
    public void NoAdLoadsOrShowsOnceAdsAreRemoved()
    {
        Open("battle");
        // StartApp's loaded ad is spent first, so it could only be ready again after a new load,
        // which the productPurchased flag must stop.
        N_StartApp.Instance().ShowAds();
        PlayerPrefs.SetInt("productPurchased", 1);
        Do("click GameManager StartGame", "click GameManager Pause");
        Assert.False(N_StartApp.Instance().IsAviableIntersitial());
        Assert.DoesNotContain(log, l => l.EndsWith("interstitial shown"));
    }

    [Fact]
    public void PurchaseIsDeclinedByTheStoreAndChangesNothing()
    {
        Open("battle");
        Do("click Purchaser AdsRemoved", "click Purchaser RestorePurchases");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'removeapss', PurchaseFailureReason: PaymentDeclined", log);
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", log);
        // The declined purchase and the failed restore leave the flag at 0 and the button shown.
        Assert.Equal(0, PlayerPrefs.GetInt("productPurchased"));
        Assert.True(Shown("RemoveAdsButton"));
    }

    [Fact]
    public void ProcessPurchaseOfRemoveAdsSetsTheFlagAndHidesTheButton()
    {
        Open("mainGamePlay");
        var purchaser = Script<Purchaser>("Purchaser");
        purchaser.ProcessPurchase(new PurchaseEventArgs(new Product("coins")));
        Do("wait 0.1");
        Assert.Equal("0", Text("PurchaseText"));
        // The coins product left the text at 0; only Purchaser.removeAdsID turns it to 1.
        purchaser.ProcessPurchase(new PurchaseEventArgs(new Product(Purchaser.removeAdsID)));
        Do("wait 0.1");
        Assert.Equal("1", Text("PurchaseText"));
        Do("click Main play menu", "wait 0.1");
        Assert.False(Shown("RemoveAdsButton"));
    }
}
