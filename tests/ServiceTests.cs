/*
 * Exercises the shared service objects, and each test starts from a reset EngineHost with the
 * scene's resources filled in. The tests cover PopupController, which is made once from its
 * prefab, InputManager's events raised from touches, the UIRoot height chosen from the screen
 * size, and AnaliticsManager's analytics calls. Assertions either read component state directly or
 * look for expected lines in EngineHost.Log, which the stub Debug.Log also appends to.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    public ServiceTests()
    {
        EngineHost.Reset();
        GameScene.FillResources();
    }

    /// <summary>
    /// Its private Confirmed is reached only by name, through the message name handed to the popup,
    /// and Calls counts how often that happens.
    /// </summary>
    class Receiver : MonoBehaviour
    {
        public int Calls;

        void Confirmed() { Calls++; }
    }

    [Fact]
    public void PopupIsMadeOnceFromItsPrefabAndShowsTheRightTextsAndButtons()
    {
        var popup = PopupController.Instance();
        // Instance must return the same popup on every call, and a fresh popup starts hidden.
        Assert.Same(popup, PopupController.Instance());
        Assert.False(popup.gameObject.activeSelf);

        popup.CreateYesNoButtonPopUp("Title", "Sure?", "Yes", "No");
        Assert.True(popup._buttonYes.gameObject.activeSelf && popup._buttonNo.gameObject.activeSelf);
        // The yes/no layout uses the Yes and No buttons and hides the single button.
        Assert.False(popup._buttonSingle.gameObject.activeSelf);
        Assert.Equal(new[] { "Title", "Sure?", "Yes", "No" },
            new[] { popup._titleTextLabel.text, popup._mainTextLabel.text, popup._buttonTextYesLabel.text, popup._buttonTextNoLabel.text });

        popup.CreateNoButtonPopUp("Wait", "Loading");
        // A no-button popup hides all three buttons, even though the previous call had shown two
        // of them.
        Assert.False(popup._buttonYes.gameObject.activeSelf || popup._buttonNo.gameObject.activeSelf || popup._buttonSingle.gameObject.activeSelf);
        Assert.Equal("Loading", popup._mainTextLabel.text);
    }

    [Fact]
    public void APopupButtonWithNoTargetDismissesAndOneWithATargetCallsIt()
    {
        var popup = PopupController.Instance();
        popup.CreateSingleButtonPopUp("Done", "All good", "OK");
        Assert.Equal("OK", popup._buttonTextSingleLabel.text);
        // Sending OnClick to the button's object stands in for a tap.
        popup._buttonSingle.gameObject.SendMessage("OnClick");
        Assert.False(popup.gameObject.activeSelf);

        var receiver = new GameObject("Receiver").AddComponent<Receiver>();
        // With a target and a message name, Yes sends Confirmed to the receiver and the popup
        // stays open; No, which has no target, closes the popup.
        popup.CreateYesNoButtonPopUp("Sure?", "", "Yes", "No", receiver.gameObject, "Confirmed");
        popup._buttonYes.gameObject.SendMessage("OnClick");
        Assert.Equal(1, receiver.Calls);
        Assert.True(popup.gameObject.activeSelf);
        popup._buttonNo.gameObject.SendMessage("OnClick");
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void TheInputBlockerShowsAndHides()
    {
        PopupController.Instance();
        // The blocker is a separate root object named InputBlocker that comes with the popup, so
        // the test looks it up among the scene roots and expects it to start inactive.
        var blockerObject = EngineHost.Roots.Find(go => go.name == "InputBlocker");
        Assert.False(blockerObject.activeSelf);

        PopupController.Instance().SetInputBlocker(true);
        Assert.True(blockerObject.activeSelf);
        PopupController.Instance().SetInputBlocker(false);
        Assert.False(blockerObject.activeSelf);
    }

    [Fact]
    public void InputManagerRaisesDownUpAndHoldFromTouches()
    {
        Assert.Same(InputManager.Instance, InputManager.Instance);
        var input = InputManager.Instance;
        var events = new List<string>();
        input.EventInputDown += p => events.Add("down " + p.x);
        input.EventInputUp += p => events.Add("up " + p.x);
        input.EventInputHold += p => events.Add("hold " + p.x);

        // Each touch takes one frame. Began 1 gives down 1, Moved 2 gives hold 2 and Ended 3 gives
        // up 3. Moved 4, with no touch down, gives down 4 and then hold 4. Began 5 while paused
        // gives nothing. After unpausing, Moved 6 again gives down 6 and hold 6.
        Touch(TouchPhase.Began, 1);
        Touch(TouchPhase.Moved, 2);
        Touch(TouchPhase.Ended, 3);
        Touch(TouchPhase.Moved, 4);
        input.SetPause(true);
        Touch(TouchPhase.Began, 5);
        input.SetPause(false);
        Touch(TouchPhase.Moved, 6);

        Assert.Equal(new[] { "down 1", "hold 2", "up 3", "down 4", "hold 4", "down 6", "hold 6" }, events);
    }

    [Fact]
    public void InputManagerIsFoundInTheScene()
    {
        // An InputManager already placed in the scene must be the one Instance returns, and no new
        // one is made.
        var placed = new GameObject("Input").AddComponent<InputManager>();

        Assert.Same(placed, InputManager.Instance);
    }

    /// <summary>
    /// Queues one touch on the stub Input and steps a frame, so each call is read in a frame of its
    /// own.
    /// </summary>
    static void Touch(TouchPhase phase, float x)
    {
        Input._touches.Add(new Touch { phase = phase, position = new Vector2(x, 0) });
        EngineHost.Step();
    }

    /// <summary>
    /// 640 by 2048 is narrower than 640 by 1024 (0.3125 against 0.625 width per height), so the
    /// height grows to 2048; 768 by 1024 is wider (0.75), so the height stays 1024.
    /// </summary>
    [Theory]
    [InlineData(640, 2048, 2048)]
    [InlineData(768, 1024, 1024)]
    public void TheUIRootHeightGrowsOnlyOnScreensNarrowerThan640By1024(int width, int height, int expected)
    {
        Screen.width = width;
        Screen.height = height;
        var scene = GameScene.Load();

        EngineHost.Step();

        var root = scene.Root.GetComponent<UIRoot>();
        Assert.False(root.automatic);
        Assert.Equal(expected, root.manualHeight);
        // The root is scaled by 2 over its manual height, which gives 2/2048 in the first case.
        Assert.Equal(2f / expected, scene.Root.transform.localScale.y);
    }

    [Fact]
    public void AnalyticsEventsReachFlurryWithAndWithoutParameters()
    {
        var analytics = AnaliticsManager.Instance;
        Assert.Same(analytics, AnaliticsManager.Instance);

        analytics.RegisterFlurryEvent("GameOver", new Dictionary<string, string> { { "score", "120" } }, false);
        analytics.RegisterFlurryEvent("Started", null, true);

        // Parameters are expected in braces as key=value; with null parameters the line holds only
        // the event name and the final flag.
        Assert.Contains("FlurryAndroid.logEvent(GameOver, {score=120}, False)", EngineHost.Log);
        Assert.Contains("FlurryAndroid.logEvent(Started, True)", EngineHost.Log);
    }
}
