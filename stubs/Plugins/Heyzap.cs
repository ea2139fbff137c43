// Stand-in for the Heyzap plugin: no ad service is reached; calls are logged, an ad is available only when the native side's state
// callback says so, and that callback method stands for that side.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    static Action<string, string> _listener;
    static List<string> _available;

    public static void start(int flags, int publisherId) { Debug.Log("HeyzapAds.start(" + flags + ", " + publisherId + ")"); }

    public static void setDisplayListener(Action<string, string> listener) { _listener = listener; }

    public static void adStateChanged(string adState, string adTag)
    {
        if (_available == null) _available = new List<string>();
        if (adState == "available") _available.Add(adTag);
        else if (adState == "show" || adState == "fetch_failed") _available.Remove(adTag);
        if (_listener != null) _listener(adState, adTag);
    }

    internal static bool IsAvailable(string adTag) { return _available != null && _available.Contains(adTag); }
}

public static class HZInterstitialAdAndroid
{
    public static void fetch(string adTag) { Debug.Log("HZInterstitialAdAndroid.fetch(" + adTag + ")"); }
}

public static class HZInterstitialAd
{
    public static bool isAvailable(string adTag) { return HeyzapAds.IsAvailable(adTag); }

    public static void show(string adTag) { Debug.Log("HZInterstitialAd.show(" + adTag + ")"); }
}
