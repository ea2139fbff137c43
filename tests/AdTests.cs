/*
 * Checks AdsManager and its managers for each ad network against the stubbed plugins. Outgoing
 * plugin calls appear as lines in EngineHost.Log, which the tests count or search. Plugin
 * callbacks are raised by calling the stub managers' static methods, such as
 * AdMobAndroidManager.bannerDidReceiveAd. xUnit builds a new instance for each test, so
 * EngineHost.Reset and GameScene.FillResources run before every test, and only then is
 * AdsManager.Instance read. The counters _entering, _viewed and _canceled are bumped by handlers
 * that Listen passes to a manager, and tests compare them as one array in that order.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests
{
    readonly AdsManager _ads;
    /// <summary>
    /// Counters bumped by the handlers Listen creates; some managers are given only some of them,
    /// so unused ones stay at zero.
    /// </summary>
    int _entering, _viewed, _canceled;

    public AdTests()
    {
        EngineHost.Reset();
        GameScene.FillResources();
        _ads = AdsManager.Instance;
    }

    /// <summary>
    /// Counts exact matches only, so a line with extra text is not counted; tests use it where
    /// Contains could not tell one call from two.
    /// </summary>
    static int Count(string line)
    {
        return EngineHost.Log.Count(l => l == line);
    }

    [Fact]
    public void InitAdsNetworksStartsTheManagerOfEachNetwork()
    {
        // Offline on purpose: the assertions below show that every network's init call is logged
        // even without a connection.
        Application.internetReachability = NetworkReachability.NotReachable;

        // Every AdType value is passed, so a new enum member also goes through InitAdsNetworks
        // here.
        foreach (AdsManager.AdType type in Enum.GetValues(typeof(AdsManager.AdType))) _ads.InitAdsNetworks(type);

        Assert.NotNull(_ads.MediaBrixAdManager._mbStrings);
        Assert.Contains("ChartBoostAndroid.init(YOUR_CHARTBOOST_APP_ID, YOUR_CHARTBOOST_APP_SIGNATURE)", EngineHost.Log);
        Assert.Contains("HeyzapAds.start(0, 0)", EngineHost.Log);
        Assert.Contains("SomaUnityPlugin.initBannerView(923874618, 65824863)", EngineHost.Log);
        Assert.Contains("AdMobAndroid.init(YOUR_ADMOB_PUBLISHER_ID)", EngineHost.Log);
        // No Letang bridge line appears; LetangCallsTheJavaBridgeOnlyWhenAvailable shows the
        // bridge is reached only after _letangAvailable is set.
        Assert.DoesNotContain(EngineHost.Log, l => l.Contains("JoyAd4Unity"));
    }

    [Fact]
    public void CallInterestitialCachesChartboostOnlyOnceOnlineAndOpenInterestitialGoesToHeyzap()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        EngineHost.Step();
        // Offline, so this call must add no cacheInterstitial line.
        _ads.callInterestitial(AdsManager.AdType.ChartBoost);
        Assert.Equal(0, Count("ChartBoostAndroid.cacheInterstitial()"));

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // A frame runs after each reachability change so the game's per-frame code sees the new
        // state before the calls.
        EngineHost.Step();
        _ads.callInterestitial(AdsManager.AdType.ChartBoost);
        // Passing AdMob here produces the "does not exist" message asserted below.
        _ads.callInterestitial(AdsManager.AdType.AdMob);
        _ads.OpenInterestitial();

        // The offline call made before going online adds nothing to this count.
        Assert.Equal(2, Count("ChartBoostAndroid.cacheInterstitial()"));
        Assert.Contains("The selected social network does not exist!", EngineHost.Log);
        Assert.Contains("HZInterstitialAdAndroid.fetch(KAZ)", EngineHost.Log);
    }

    void Listen(Action<Action, Action, Action> handlers, bool withViewed = true)
    {
        // When withViewed is false the viewed handler is null, which lets CheckBanner see that the
        // manager then reports canceled instead; the cast gives the conditional a type, since a
        // lambda and a bare null have none.
        handlers(() => _entering++, withViewed ? () => _viewed++ : (Action)null, () => _canceled++);
    }

    // The received, failed, presenting and dismissing callbacks of a banner, which AdMob and Soma share.
    void CheckBanner(Func<bool> ready, Action<Action, Action, Action> handlers, Action received, Action failed, Action open, Action close)
    {
        Listen(handlers);
        received();
        Assert.True(ready());
        // A dismiss with no present before it must count as neither viewed nor canceled.
        close();
        Assert.Equal(0, _viewed + _canceled);
        open();
        close();
        // One present plus dismiss: entering 1, viewed 1, canceled 0.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { _entering, _viewed, _canceled });
        Listen(handlers, false);
        open();
        close();
        // The same pair with no viewed handler goes to canceled: entering 2, viewed 1, canceled 1.
        Assert.Equal(new[] { 2, 1, 1 }, new[] { _entering, _viewed, _canceled });
        // A failure clears the readiness that the received callback set.
        failed();
        Assert.False(ready());
    }

    [Fact]
    public void AdMobAsksForABannerOnlyAfterInitAndReportsItsCallbacks()
    {
        var admob = _ads.AdMobManager;
        // Before Init, ShowBanner must not ask the plugin for a banner.
        admob.ShowBanner();
        Assert.Equal(0, Count("AdMobAndroid.createBanner(smart_banner, BottomCenter)"));
        admob.Init();
        admob.ShowBanner();
        Assert.Equal(1, Count("AdMobAndroid.createBanner(smart_banner, BottomCenter)"));

        // The lambda assigns the three counters to AdMob's own handler fields, so CheckBanner can
        // drive them through the stub's static callbacks.
        CheckBanner(() => admob.BannerReadyToShow, (e, v, c) => { admob.EnteringAd = e; admob.AdViewd = v; admob.AdCanceled = c; },
            AdMobAndroidManager.bannerDidReceiveAd, () => AdMobAndroidManager.bannerDidFailToReceiveAd("none"),
            AdMobAndroidManager.bannerWillPresentScreen, AdMobAndroidManager.bannerWillDismissScreen);
        admob.HideBanner();
        admob.OpenMoreGames();
        Assert.Contains("AdMobAndroid.hideBanner(True)", EngineHost.Log);
        Assert.Contains("Application.OpenURL(http://list.moregames.example/android?language=en&tag=moregames)", EngineHost.Log);
    }

    [Fact]
    public void SomaLoadsABannerOnlyAfterInitAndReportsItsCallbacks()
    {
        var soma = _ads.SomaManager;
        soma.ShowBanner();
        Assert.Equal(0, Count("SomaUnityPlugin.asyncLoadNewBanner()"));
        soma.Init();
        soma.ShowBanner();
        Assert.Equal(1, Count("SomaUnityPlugin.asyncLoadNewBanner()"));

        CheckBanner(() => soma.BannerReadyToShow, (e, v, c) => { soma.EnteringAd = e; soma.AdViewd = v; soma.AdCanceled = c; },
            SomaEventManager.onReceiveBanner, SomaEventManager.noAdAvailable, SomaEventManager.onWillOpenLandingPage, SomaEventManager.onWillCloseLandingPage);
    }

    [Fact]
    public void ChartboostUsesTheAmazonKeysOnAmazonAndShowsACachedAdOnce()
    {
        // Set before Init so that Init picks the Amazon keys.
        _ads._isAmazonPlatform = true;
        var chartboost = _ads.ChartBoostManager;
        chartboost.Init();
        Assert.Contains("ChartBoostAndroid.init(YOUR_AMAZON_CHARTBOOST_APP_ID, YOUR_AMAZON_CHARTBOOST_APP_SIGNATURE)", EngineHost.Log);

        ChartBoostAndroidManager.didCacheInterstitial(null);
        Assert.True(chartboost.AdCached);
        chartboost.ShowAd();
        // The second call finds no cached ad, so the assertions expect a single show and two cache
        // requests in all.
        chartboost.ShowAd();

        Assert.False(chartboost.AdCached);
        Assert.Equal(1, Count("ChartBoostAndroid.showInterstitial()"));
        Assert.Equal(2, Count("ChartBoostAndroid.cacheInterstitial()"));
        ChartBoostAndroidManager.didCacheInterstitial(null);
        // A load failure clears the flag even right after a successful cache.
        ChartBoostAndroidManager.didFailToLoadInterstitial(null);
        Assert.False(chartboost.AdCached);
    }

    [Fact]
    public void HeyzapReportsItsStatesAndFallsBackToChartboostUnlessReviving()
    {
        var heyzap = _ads.HeyzapManager;
        Listen((e, v, c) => { heyzap.EnteringAd = e; heyzap.AdViewd = v; heyzap.AdCanceled = c; });
        heyzap.Init();
        HeyzapAds.adStateChanged("available", "KAZ");
        Assert.True(heyzap.AdAvailable);
        heyzap.ShowAd();
        Assert.Contains("HZInterstitialAd.show(KAZ)", EngineHost.Log);
        // Together these four states give one entering, one viewed and one canceled, and leave no
        // ad available.
        foreach (var state in new[] { "show", "hide", "failed", "fetch_failed" }) HeyzapAds.adStateChanged(state, "KAZ");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { _entering, _viewed, _canceled });
        Assert.False(heyzap.AdAvailable);

        heyzap.IsRevive = true;
        // With IsRevive set and no ad available, ShowAd skips the Chartboost fallback and clears
        // the flag; the next call falls back and caches a Chartboost interstitial.
        heyzap.ShowAd();
        Assert.False(heyzap.IsRevive);
        Assert.Equal(0, Count("ChartBoostAndroid.cacheInterstitial()"));
        heyzap.ShowAd();
        Assert.Equal(1, Count("ChartBoostAndroid.cacheInterstitial()"));
        Assert.Equal(3, Count("HZInterstitialAdAndroid.fetch(KAZ)"));
    }

    MediaBrixAdManager StartedMediaBrix()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        var mediaBrix = _ads.MediaBrixAdManager;
        mediaBrix.AdCanceled = () => _canceled++;
        mediaBrix.InitMediabrix();
        EngineHost.Step();
        mediaBrix.StartMediaBrixViews();
        Assert.Equal(1, _canceled);
        mediaBrix.OnStarted("ready");
        return mediaBrix;
    }

    [Fact]
    public void MediaBrixSendsAZoneToFlexWhileBlockedAndUsesEachReadyAdOnce()
    {
        var mediaBrix = StartedMediaBrix();

        mediaBrix.StartMediaBrixZone();
        mediaBrix.OnAdReady("");
        Assert.True(mediaBrix.FlexAvaliable);
        Assert.False(mediaBrix.ZoneAvaliable);
        Assert.Equal(LocaleManager.GetString("MBFlexTitleText"), mediaBrix._mbStrings["title"]);
        // No zone ad is ready, so these two calls together add one cancel, taking the count from 1
        // to 2.
        mediaBrix.ShowZoneAd();
        mediaBrix.ShowFlexAd();
        Assert.Equal(2, _canceled);

        mediaBrix.StartMediaBrixViews();
        mediaBrix.OnAdReady("");
        Assert.True(mediaBrix.ViewAvaliable && mediaBrix.RewardGranted);
        // The first call uses the ready view ad, and the second finds none and cancels, so
        // canceled goes from 2 to 3.
        mediaBrix.ShowViewAd();
        mediaBrix.ShowViewAd();
        Assert.Equal(3, _canceled);
    }

    [Fact]
    public void MediaBrixRewardsFallBackToZonePayOnceAndAPauseDuringAnAdCancelsIt()
    {
        var mediaBrix = StartedMediaBrix();
        int rewards = 0;
        mediaBrix.RewardChanged = () => rewards++;

        mediaBrix.StartMediaBrixRewards();
        // These two failure callbacks together add a single cancel, from 1 to 2.
        mediaBrix.onError("none");
        mediaBrix.OnAdUnavailable("none");
        Assert.Equal(2, _canceled);
        mediaBrix.StartMediaBrixRewards();
        // When no reward ad is available, a following OnAdReady makes flex available instead.
        mediaBrix.OnAdUnavailable("none");
        mediaBrix.OnAdReady("");
        Assert.True(mediaBrix.FlexAvaliable);
        mediaBrix.StartMediaBrixRewards();
        mediaBrix.OnAdReady("");
        mediaBrix.OnAdRewardConfirmation("200");
        // The repeated confirmation must not pay again, so rewards stays at 1.
        mediaBrix.OnAdRewardConfirmation("200");
        Assert.Equal(1, rewards);
        Assert.True(PopupController.Instance().gameObject.activeSelf);
        Assert.Contains(" 200 ", PopupController.Instance()._mainTextLabel.text);

        mediaBrix.ShowRewardAd();
        mediaBrix.gameObject.SendMessage("OnApplicationPause", false);
        // Resuming during a shown ad cancels it only after about sixty frames: still 2 after 59
        // frames, 3 after 61.
        EngineHost.Step(59);
        Assert.Equal(2, _canceled);
        EngineHost.Step(2);
        Assert.Equal(3, _canceled);
    }

    [Fact]
    public void LetangCallsTheJavaBridgeOnlyWhenAvailable()
    {
        var letang = _ads.LetangManager;
        letang.Init();
        // The bridge is unavailable here, so neither this Init nor ShowBannerAd logs a bridge
        // line.
        letang.ShowBannerAd();
        Assert.DoesNotContain(EngineHost.Log, l => l.Contains("JoyAd4Unity"));

        _ads._letangAvailable = true;
        letang.Init();
        letang.ShowGameStartAd();
        letang.ShowGamePauseAd();
        letang.ShowGameExitAd();
        letang.ShowGameGiftAd();
        letang.ShowGameDefaultAd();
        letang.ShowBannerAd();
        UnityEngine.Object.Destroy(letang);

        Assert.Equal(new[] { "InitAdunionUnity(com.unity3d.player.UnityPlayer.currentActivity)", "ShowAd(gamestart)", "ShowAd(gamepause)",
            "ShowAd(gameexit)", "ShowAd(gamegift)", "ShowAd(gamedefault)", "ShowBannerAd(7)", "DestroyAds()" },
            EngineHost.Log.Where(l => l.StartsWith("com.letang.adunion.JoyAd4Unity.")).Select(l => l.Substring(31)));
    }

    [Fact]
    public void AdColonyResultsReachTheirHandlersAndTheReviveFlagLastsOneResult()
    {
        var adColony = _ads.AdColonyManager;
        int completed = 0;
        // AdColony gets no entering handler; only viewed, canceled and VideoCompleted are counted.
        Listen((e, v, c) => { adColony.AdViewd = v; adColony.AdCanceled = c; });
        adColony.VideoCompleted = () => completed++;

        adColony.IsRevive = true;
        adColony.OnV4VCResult(true, "revive", 1);
        // A revive result clears IsRevive, so the flag applies to one result only.
        Assert.False(adColony.IsRevive);
        adColony.IsRevive = true;
        adColony.OnV4VCResult(false, "revive", 1);
        adColony.OnV4VCResult(true, "coins", 5);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { _viewed, _canceled, completed });
        adColony.OnV4VCResult(false, "coins", 5);
        // A failed coins result shows the popup with its single button.
        Assert.True(PopupController.Instance()._buttonSingle.gameObject.activeSelf);

        _ads.VungleManager.VungleShowVideo(10, true);
        Assert.True(_ads.VungleManager.IsRevive);
        _ads.AdBuddizManager.ShowAd();
        Assert.Contains("will show buddiz", EngineHost.Log);
    }
}
