// Stand-ins for the ad SDKs (Chartboost, Heyzap, AdMob) and the ad networks' ids, not the SDKs:
// they show no ad and say what they were asked. No publisher id exists here.
using System;

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class CBExternal
    {
        public static void showInterstitial(CBLocation location) => Console.WriteLine($"Chartboost interstitial at {location}: stand-in, no ad");
    }
}

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options) => Console.WriteLine("HeyzapAds.start: stand-in");
}

public static class HZInterstitialAd
{
    public static void fetch(string tag) => Console.WriteLine($"HZInterstitialAd.fetch({tag}): stand-in");
    public static void show(string tag) => Console.WriteLine($"HZInterstitialAd.show({tag}): stand-in, no ad");
}

public static class AdMob
{
    public static void StartAdMob() => Console.WriteLine("AdMob.StartAdMob: stand-in, no ad");
}

public static class AdNetworkID_Android
{
    public const string HEYZAP_PUBLISHER_ID = "placeholder: no real publisher id here";

    public static void LoadAdNetworks() => Console.WriteLine("AdNetworkID_Android.LoadAdNetworks: stand-in, no network loaded");
}
