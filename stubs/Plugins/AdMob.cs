// Stand-in for the AdMob Android plugin: no ad service is reached; calls are logged, and the callback methods stand for the native side.
using System;
using UnityEngine;

public enum AdMobAndroidAd { smart_banner }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
    public static void init(string publisherId) { Debug.Log("AdMobAndroid.init(" + publisherId + ")"); }

    public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { Debug.Log("AdMobAndroid.createBanner(" + type + ", " + placement + ")"); }

    public static void hideBanner(bool shouldHide) { Debug.Log("AdMobAndroid.hideBanner(" + shouldHide + ")"); }
}

public static class AdMobAndroidManager
{
    public static event Action interstitialReceivedAdEvent;
    public static event Action<string> interstitialFailedToReceiveAdEvent;
    public static event Action interstitialPresentingScreenEvent;
    public static event Action interstitialDismissingScreenEvent;

    public static void interstitialDidReceiveAd() { if (interstitialReceivedAdEvent != null) interstitialReceivedAdEvent(); }

    public static void interstitialDidFailToReceiveAd(string error) { if (interstitialFailedToReceiveAdEvent != null) interstitialFailedToReceiveAdEvent(error); }

    public static void interstitialWillPresentScreen() { if (interstitialPresentingScreenEvent != null) interstitialPresentingScreenEvent(); }

    public static void interstitialWillDismissScreen() { if (interstitialDismissingScreenEvent != null) interstitialDismissingScreenEvent(); }
}
