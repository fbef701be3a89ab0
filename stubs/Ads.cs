// Stand-ins for the Unity Ads, Heyzap and AppLovin SDKs: no network; an ad that shows prints a line.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;
        public static void Initialize(string appId) => initialized = true;
        public static bool isReady() => initialized;
        public static void Show() => Console.WriteLine("ad: Unity Ads");
    }
}

public static class HeyzapAds
{
    public const int FLAG_DISABLE_AUTOMATIC_FETCHING = 1;
    internal static bool started;
    public static void start(string publisherId, int flags) => started = true;
}

// Holds the one fetched ad's tag until it is shown; nothing fetches another by itself.
public static class HZInterstitialAd
{
    static string ready;
    public static void fetch(string tag) { if (HeyzapAds.started) ready = tag; }
    public static bool isAvailable(string tag) => ready == tag;
    public static void show(string tag) { if (ready == tag) Console.WriteLine("ad: Heyzap"); ready = null; }
}

public static class AppLovin
{
    static bool initialized, loaded;
    public static void InitializeSdk() => initialized = true;
    public static void PreloadInterstitial() => loaded = initialized;
    public static void ShowInterstitial()
    {
        if (loaded) Console.WriteLine("ad: AppLovin");
        PreloadInterstitial();
    }
}
