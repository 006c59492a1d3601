public enum NetworkType
{
    UnityAd,
    AppLovin,
    Ironsorce,
    ChartBoost,
    StartaApp,
    Orgy
}
