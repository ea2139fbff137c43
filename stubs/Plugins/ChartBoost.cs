// Stand-in for the Chartboost Android plugin: no ad service is reached; calls are logged, an interstitial is cached only when the
// native side's callback says so, and the callback methods stand for that side.
using System;
using UnityEngine;

public static class ChartBoostAndroid
{
    static bool _cached;

    public static void init(string appId, string appSignature) { Debug.Log("ChartBoostAndroid.init(" + appId + ", " + appSignature + ")"); }

    public static void onStart() { Debug.Log("ChartBoostAndroid.onStart()"); }

    public static void onDestroy() { Debug.Log("ChartBoostAndroid.onDestroy()"); }

    public static void cacheInterstitial(string location) { Debug.Log("ChartBoostAndroid.cacheInterstitial(" + location + ")"); }

    public static bool hasCachedInterstitial(string location) { return _cached; }

    public static void showInterstitial(string location)
    {
        Debug.Log("ChartBoostAndroid.showInterstitial(" + location + ")");
        _cached = false;
    }

    internal static void Cached(bool cached) { _cached = cached; }
}

public static class ChartBoostAndroidManager
{
    public static event Action<string> didCacheInterstitialEvent;
    public static event Action<string> didFailToLoadInterstitialEvent;
    public static event Action<string> didFinishInterstitialEvent;

    public static void didCacheInterstitial(string location)
    {
        ChartBoostAndroid.Cached(true);
        if (didCacheInterstitialEvent != null) didCacheInterstitialEvent(location);
    }

    public static void didFailToLoadInterstitial(string location) { if (didFailToLoadInterstitialEvent != null) didFailToLoadInterstitialEvent(location); }

    public static void didFinishInterstitial(string location) { if (didFinishInterstitialEvent != null) didFinishInterstitialEvent(location); }
}
