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
    public static event Action receivedAdEvent;
    public static event Action<string> failedToReceiveAdEvent;
    public static event Action willPresentScreenEvent;
    public static event Action willDismissScreenEvent;

    public static void bannerDidReceiveAd() { if (receivedAdEvent != null) receivedAdEvent(); }

    public static void bannerDidFailToReceiveAd(string error) { if (failedToReceiveAdEvent != null) failedToReceiveAdEvent(error); }

    public static void bannerWillPresentScreen() { if (willPresentScreenEvent != null) willPresentScreenEvent(); }

    public static void bannerWillDismissScreen() { if (willDismissScreenEvent != null) willDismissScreenEvent(); }
}
