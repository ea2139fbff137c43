// Stand-in for the Soma plugin: no ad service is reached; calls are logged, and the callback methods stand for the native side.
using System;
using UnityEngine;

public static class SomaUnityPlugin
{
    public static void initBannerView(int publisherId, int adSpaceId) { Debug.Log("SomaUnityPlugin.initBannerView(" + publisherId + ", " + adSpaceId + ")"); }

    public static void asyncLoadNewBanner() { Debug.Log("SomaUnityPlugin.asyncLoadNewBanner()"); }
}

public static class SomaEventManager
{
    public static event Action onReceiveBannerEvent;
    public static event Action noAdAvailableEvent;
    public static event Action onWillOpenLandingPageEvent;
    public static event Action onWillCloseLandingPageEvent;

    public static void onReceiveBanner() { if (onReceiveBannerEvent != null) onReceiveBannerEvent(); }

    public static void noAdAvailable() { if (noAdAvailableEvent != null) noAdAvailableEvent(); }

    public static void onWillOpenLandingPage() { if (onWillOpenLandingPageEvent != null) onWillOpenLandingPageEvent(); }

    public static void onWillCloseLandingPage() { if (onWillCloseLandingPageEvent != null) onWillCloseLandingPageEvent(); }
}
