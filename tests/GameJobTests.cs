/*
 * Drives a whole loaded GameScene frame by frame: EngineHost.Step advances frames, Click sends UI
 * commands, and the tests check hero state, score, UI roots, PlayerPrefs and plugin log lines. The
 * class is partial, and GameRuleTests.cs uses the same Load, Click and hero helpers. Load resets
 * the host and then calls LoadScene, which loads the scene, limits chunk spawning to PlainChunk
 * and runs one frame. Tests that need other conditions change state between Reset and
 * GameScene.Load, or after Load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public partial class GameJobTests
{
    GameScene _scene;

    void Load()
    {
        EngineHost.Reset();
        LoadScene();
    }

    void LoadScene()
    {
        _scene = GameScene.Load();
        // Replaced before the first frame so the spawner only picks the plain chunk; a test that
        // wants spikes replaces it again after Load.
        _scene.Chunks._chunksAvailable = new[] { _scene.PlainChunk };
        EngineHost.Step();
    }

    void Click(string command)
    {
        // Click returns null when the command reached a control, and a reason string otherwise;
        // tests that expect a refusal call _scene.Click directly.
        Assert.Null(_scene.Click(command));
    }

    YetiCharacterController.YetiState HeroState { get { return _scene.Hero.CurrentState; } }

    float HeroX { get { return _scene.Hero.transform.localPosition.x; } }

    void StartAndCross()
    {
        // Start, hold the first wall for 400 frames, tap, then give the jump 70 frames, which
        // leaves the hero snapped on the other wall.
        Click("start");
        EngineHost.Step(400);
        Click("tap");
        EngineHost.Step(70);
    }

    [Fact]
    public void StartJumpsToAWallAndCountsTheScore()
    {
        EngineHost.Reset();
        LocaleManager.LoadDatabase();
        // Right after Reset the lookup gives back the key unchanged, even after LoadDatabase; only
        // after Load does "ok" become "OK".
        Assert.Equal("ok", LocaleManager.GetString("ok"));
        Load();
        Assert.Equal("OK", LocaleManager.GetString("ok"));
        Click("start");
        EngineHost.Step(30);
        Assert.Equal(YetiCharacterController.YetiState.SnappedToWall, HeroState);
        Assert.True(HeroX > 0);

        int distance = _scene.Game.DistancePoints;
        EngineHost.Step(10);
        // On a wall, distance rises by exactly one per frame: 10 frames add 10, and the score
        // label shows the same number.
        Assert.Equal(distance + 10, _scene.Game.DistancePoints);
        Assert.Equal("" + (distance + 10), _scene.Game._scoreLabel.text);
    }

    [Fact]
    public void TapCrossesToTheOtherWallAndATapInMidJumpChangesNothing()
    {
        Load();
        Click("start");
        EngineHost.Step(400);
        Click("tap");
        Assert.Equal(YetiCharacterController.YetiState.ChangingWalls, HeroState);
        bool facing = _scene.Hero.FacingRight;

        // A tap during ChangingWalls is ignored: state and facing stay as they were.
        Click("tap");
        Assert.Equal(YetiCharacterController.YetiState.ChangingWalls, HeroState);
        Assert.Equal(facing, _scene.Hero.FacingRight);

        EngineHost.Step(70);
        Assert.Equal(YetiCharacterController.YetiState.SnappedToWall, HeroState);
        // The hero starts on the positive side, so after one crossing x is negative.
        Assert.True(HeroX < 0);
    }

    [Fact]
    public void HoldingAWallUntilItEndsShowsTheGameOverScreenASecondLater()
    {
        Load();
        Click("start");
        // With no tap the wall runs out within 800 frames and the hero dies, but the game-over UI
        // stays hidden until 60 more frames pass.
        EngineHost.Step(800);
        Assert.Equal(YetiCharacterController.YetiState.Dead, HeroState);
        Assert.Equal(MainGameController.GameState.GameOver, _scene.Game.CurrentGameState);
        Assert.False(_scene.GameOver._uiRoot.activeSelf);

        EngineHost.Step(60);
        int score = _scene.Game.DistancePoints;
        Assert.True(_scene.GameOver._uiRoot.activeSelf);
        Assert.Equal("" + score, _scene.GameOver._score.text);
        Assert.Equal("0", _scene.GameOver._bonus.text);
        Assert.Equal("" + score, _scene.GameOver._best.text);
        Assert.Equal(score, PlayerPrefs.GetInt(MainGameController.PlayerScoreSaveKey, 0));
        Assert.True(_scene.GameOver._newBestArrow.activeSelf);
        Assert.Equal(new[] { "Silver" }, _scene.GameOver._medals.Where(m => m.MedalSprite.activeSelf).Select(m => m.MedalSprite.name));
    }

    [Fact]
    public void PickupsOnTheJumpPathCountOnceAndPlayAnEffect()
    {
        Load();
        Object.Destroy(_scene.Root);
        EngineHost.Step();
        // Destroying the first root and loading again checks pickups on a freshly reloaded scene.
        LoadScene();
        StartAndCross();
        EngineHost.Step(100);

        var pack = _scene.Chunks._chunksRoot.transform.Cast<Transform>().Single(t => t.tag == "CollectablePack");
        // Collected pickups are the inactive children of the pack's _collectables; each must equal
        // one point and one active effect under _fxRoot.
        int collected = pack.GetComponent<WallController>()._collectables.transform.Cast<Transform>().Count(p => !p.gameObject.activeSelf);
        Assert.True(collected > 0);
        Assert.Equal(collected, _scene.Game.CollectablePoints);
        var effects = GameObject.FindObjectOfType(typeof(CollectibleManager)) as CollectibleManager;
        Assert.Equal(collected, effects._fxRoot.transform.childCount);
        Assert.All(effects._fxRoot.transform.Cast<Transform>(), t => Assert.True(t.gameObject.activeSelf));
    }

    [Fact]
    public void AnObstacleOrAJumpIntoNothingEndsTheRun()
    {
        Load();
        Click("start");
        EngineHost.Step(30);
        // Tapping after only 30 frames, well before the 400 that StartAndCross waits, jumps into
        // nothing and ends in DeadDrop.
        Click("tap");
        EngineHost.Step(100);
        Assert.Equal(YetiCharacterController.YetiState.DeadDrop, HeroState);
        EngineHost.Step(60);
        Assert.True(_scene.GameOver._uiRoot.activeSelf);

        Load();
        _scene.Chunks._chunksAvailable = new[] { _scene.SpikedChunk };
        Click("start");
        // With the spiked chunk and no tap, the hero dies on its own wall, so x stays positive.
        EngineHost.Step(700);
        Assert.Equal(YetiCharacterController.YetiState.DeadDrop, HeroState);
        Assert.True(HeroX > 0);
    }

    [Fact]
    public void EndGoesBackToTheMainScreenAndTheNextRunStartsCleanly()
    {
        Load();
        Click("start");
        // 860 frames is past the death by 800 frames plus the 60-frame delay, so the game-over
        // screen is up when end is clicked.
        EngineHost.Step(860);
        Click("end");
        Assert.True(_scene.MainScreen._uiRoot.activeSelf);
        Assert.Equal(YetiCharacterController.YetiState.Idle, HeroState);
        Assert.Equal(0f, HeroX);
        Assert.Equal(1, _scene.Chunks._chunksRoot.transform.childCount);

        Click("start");
        EngineHost.Step(30);
        Assert.Equal(YetiCharacterController.YetiState.SnappedToWall, HeroState);
        // The next run behaves like a first run; the range allows one frame either way around 30.
        Assert.InRange(_scene.Game.DistancePoints, 29, 31);
    }

    [Fact]
    public void PauseHoldsTheRunUntilResumeAndHomeGoesBack()
    {
        Load();
        Click("start");
        EngineHost.Step(10);
        Click("pause");
        Assert.True(_scene.Pause._uiRoot.activeSelf);
        int distance = _scene.Game.DistancePoints;
        float x = HeroX;
        // While paused, 50 frames leave distance and position unchanged.
        EngineHost.Step(50);
        Assert.Equal(distance, _scene.Game.DistancePoints);
        Assert.Equal(x, HeroX);

        Click("resume");
        // Resume alone raises the distance, with no Step in between.
        Assert.True(_scene.Game.DistancePoints > distance);
        EngineHost.Step(100);
        Click("pause");
        // While paused, the pause UI blocks tap, and Click returns that reason instead of null.
        Assert.Equal("tap: PauseUI covers that button", _scene.Click("tap"));
        Click("resume");
        Assert.Equal(YetiCharacterController.YetiState.SnappedToWall, HeroState);
        Click("pause");
        Click("home");
        Assert.True(_scene.MainScreen._uiRoot.activeSelf);
        Assert.Equal(MainGameController.GameState.TapToStart, _scene.Game.CurrentGameState);
        // Going home leaves Time.timeScale at 1, so the next run is not frozen.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AdsStartOnceOnlineAndTheBannerAndChartboostComeFiveSecondsIn()
    {
        EngineHost.Reset();
        Application.internetReachability = NetworkReachability.NotReachable;
        _scene = GameScene.Load();
        EngineHost.Step(2);
        // After two offline frames no network has been started.
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("ChartBoostAndroid.init"));

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        EngineHost.Step();
        Assert.Contains("ChartBoostAndroid.init(YOUR_CHARTBOOST_APP_ID, YOUR_CHARTBOOST_APP_SIGNATURE)", EngineHost.Log);
        Assert.Contains("AdMobAndroid.init(YOUR_ADMOB_PUBLISHER_ID)", EngineHost.Log);
        // Init happens as soon as the game is online, but the banner is not requested yet.
        Assert.DoesNotContain("AdMobAndroid.createBanner(smart_banner, BottomCenter)", EngineHost.Log);

        EngineHost.Step(300);
        Assert.Contains("AdMobAndroid.createBanner(smart_banner, BottomCenter)", EngineHost.Log);
        Assert.Contains("ChartBoostAndroid.cacheInterstitial()", EngineHost.Log);
        Click("rate");
        Assert.Contains("EtceteraAndroid.askForReviewNow(Having fun?, Please Rate Us!, False)", EngineHost.Log);
    }

    [Fact]
    public void TheInHouseAdShowsAfterMoreThanFiveRunsAndItsButtonsWork()
    {
        EngineHost.Reset();
        // Five sessions are already counted, so ending this run makes the sixth, which is the
        // first one that shows the in-house ad.
        PlayerPrefs.SetInt("GameSessions", 5);
        _scene = GameScene.Load();
        EngineHost.Step();
        // Before any run the ad is hidden, so closead is refused.
        Assert.NotNull(_scene.Click("closead"));
        Click("start");
        Click("pause");
        Click("home");
        Assert.True(_scene.InternalAds._internalAdRoot.activeSelf);
        Assert.Single(_scene.InternalAds._allAds, ad => ad.activeSelf);
        // While the ad covers the screen, start is refused and the game stays in TapToStart.
        Assert.NotNull(_scene.Click("start"));
        Assert.Equal(MainGameController.GameState.TapToStart, _scene.Game.CurrentGameState);

        Click("store");
        Assert.Contains("Application.OpenURL(https://play.google.com/store/apps/details?id=com.prirolix.killallzombies)", EngineHost.Log);
        Click("closead");
        Assert.False(_scene.InternalAds._internalAdRoot.activeSelf);
    }

    [Fact]
    public void AdunionButtonsReachTheJavaBridgeAndEscapeQuits()
    {
        EngineHost.Reset();
        GameScene.LoadAdunion();
        EngineHost.Step();
        Assert.Contains("com.letang.adunion.JoyAd4Unity.InitAdunionUnity(com.unity3d.player.UnityPlayer.currentActivity)", EngineHost.Log);

        // On the next Step, GUILayout.Button reports true only for the button whose label equals
        // _clicked.
        GUILayout._clicked = "Show game gift";
        EngineHost.Step();
        GUILayout._clicked = "Show banner ad";
        EngineHost.Step();
        // Escape makes the scene destroy the ads and request quit, both checked below.
        Input._keysDown.Add(KeyCode.Escape);
        EngineHost.Step();

        Assert.Contains("com.letang.adunion.JoyAd4Unity.ShowAd(gamegift)", EngineHost.Log);
        Assert.Contains("com.letang.adunion.JoyAd4Unity.ShowBannerAd(6)", EngineHost.Log);
        Assert.Contains("com.letang.adunion.JoyAd4Unity.DestroyAds()", EngineHost.Log);
        Assert.True(EngineHost.QuitRequested);
    }
}
