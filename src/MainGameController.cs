/*
 * Central controller of a run. It owns the game state (tap to start, running, game over), the
 * distance score and the collectable count. Start wires the screen controllers and the hero
 * together through their Action events, which relies on their static Instance properties being
 * set, and begins ad loading. StartGame fixes the velocity and switches to Running; Update then
 * advances the distance each frame and hands it to the chunk manager. On the hero's death the
 * velocity stops, and one second later ActionGameOver delivers both scores. ResetGame clears the
 * run and returns to the main screen.
 */
using UnityEngine;
using System.Collections;
using System;

public class MainGameController : MonoBehaviour {
    /// <summary>
    /// Height of one screen in design units; the chunk manager uses it for chunk spacing and for
    /// the wall offset.
    /// </summary>
    public static int SCREEN_SIZE_DESIGNED = 1024;
    /// <summary>
    /// Design aspect ratio, width over height, against which ScreenDesignRatioFactor measures the
    /// device.
    /// </summary>
    public static float ORIGINAL_ASPECT_RATIO = ((float)2/3);

    public InternalAdController _internalAds;

    public enum GameState{ TapToStart, Running, GameOver };

    private int _collectablePoints;
    public int CollectablePoints{
        get{
            return _collectablePoints;
        }set {
            _collectablePoints = value;
        }
    }

    private int _distancePoints;
    public int DistancePoints{
        get {
            return _distancePoints;
        }set{
            _distancePoints = value;
        }
    }

    public Action<int, int> ActionGameOver;
    public Action ActionShowMainScreen;
    public Action ActionPauseScreen;


    private static string _playerScoreSaveKey = "PlayerScore";
    public static string PlayerScoreSaveKey{
        get {
            return _playerScoreSaveKey;
        }set {
            _playerScoreSaveKey = value;
        }
    }
    public float _gameVelocity = 1f;
    private float _currentGameVelocity = 1f;

    public UIAnchor _yetiLogoAnchor;
    float _distance = 0f;

    public UITexture _wallTexture;
    public YetiCharacterController _hero;
    public ChuncksManager _chunkManager;

    public GameObject _pauseButton;

    public UILabel _scoreLabel;

    public float GameVelocity{
        get{
            return _currentGameVelocity;
        }
    }

    GameState _currentGameState;
    public GameState CurrentGameState{
        get{
            return _currentGameState;
        }
    }

    private static MainGameController _instance;
    public static MainGameController Instance{
        get{
            return _instance;
        }
    }

    /// <summary>
    /// Waits five seconds after start before showing the banner and preloading the external ad.
    /// </summary>
    private IEnumerator ShowAds(){
        yield return new WaitForSeconds(5);
        Debug.Log("will show ad");
        AdsManager.Instance.AdMobManager.ShowBanner();
        AdsManager.Instance.ChartBoostManager.Load();
    }

	// Use this for initialization
	void Start () {
        _instance = this;
        PlugMinigameOnMainScreen();
		_currentGameVelocity = 0f;
		_yetiLogoAnchor.enabled = true;
		_hero.PlayerDied += PlayerDied;

        StartCoroutine(ShowAds());
        AdsManager.Instance.StartAdsManager();

        HidePauseButton();
	}

    public void PlugMinigameOnMainScreen(){
        MainScreenController.Instance.StartGame += StartGame;
        
        _hero.CollectableCollected += CollectableCollected;
        GameOverScreenController.Instance.BackToMainScreen += ResetGame;

        PauseScreenController.Instance.PauseStarted +=HidePauseButton;
        PauseScreenController.Instance.PauseEnded +=ShowPauseButton;
        PauseScreenController.Instance.ResetGame += ResetGame;

        ActionGameOver += GameOverScreenController.Instance.ShowGameOver;
        ActionShowMainScreen += MainScreenController.Instance.ShowMainScreen;
        ActionPauseScreen += PauseScreenController.Instance.PausePressed;
    }

    /// <summary>
    /// Returns one plus the difference between the device and design aspect ratios. For example, a
    /// 9:16 screen (0.5625) gives 1 + 0.5625 - 0.6667, about 0.896; wider screens give more than 1.
    /// </summary>
    public static float ScreenDesignRatioFactor(){
        var screenAspectRatio = ((float)Screen.width/Screen.height);
        
        var aspectRatioDifference = screenAspectRatio - ORIGINAL_ASPECT_RATIO;//0.6666667f
        
        return (1 + aspectRatioDifference);
    }

    void StartGame(){
        // Velocity is fixed for the whole run at this point, scaled by the same aspect factor as
        // wall x positions and the hero's side speed.
        _currentGameVelocity = _gameVelocity * ScreenDesignRatioFactor();
        _yetiLogoAnchor.enabled = false;
        _hero.GameRunning = true;

        _currentGameState = GameState.Running;
		_hero.ChangeState(YetiCharacterController.YetiState.ChangingWalls);
        ShowPauseButton();
    }

    public void PlayerDied(){
        _currentGameState = GameState.GameOver;
        _currentGameVelocity = 0;
        _hero.GameRunning = false;
		StartCoroutine(NotifyGameOver());
        HidePauseButton();
    }

    /// <summary>
    /// Reached from the game over screen's BackToMainScreen and the pause screen's ResetGame. It
    /// counts a finished session for ad pacing before showing the main screen again.
    /// </summary>
    private void ResetGame(){
        _chunkManager.Reset();
        _hero.Reset();
        _currentGameVelocity = 0f;
        _distance = 0;
        _collectablePoints = 0;

        _yetiLogoAnchor.enabled = true;
        _hero.GameRunning = false;

        _currentGameState = GameState.TapToStart;

        _internalAds.GameSessionEnded();
        ActionShowMainScreen();
    }

    public void PausePressed(){
        if(ActionPauseScreen !=null){
            ActionPauseScreen();
        }
    }

    public void HidePauseButton(){
        _pauseButton.SetActive(false);
        _scoreLabel.gameObject.SetActive(false);
    }

    public void ShowPauseButton(){
        _pauseButton.SetActive(true);
        _scoreLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// The scores are read after the one-second wait, so they are the values at that moment.
    /// </summary>
    IEnumerator NotifyGameOver(){
		yield return new WaitForSeconds(1f);
        
        if(ActionGameOver !=null){
            ActionGameOver(_distancePoints, _collectablePoints);
        }
	}

	public void CollectableCollected(){
		_collectablePoints ++;
	}

	// Update is called once per frame
	void Update () {
		if(_currentGameState == GameState.Running){
            // Distance grows by one velocity step per frame, scaled by Time.timeScale so a paused
            // run stands still; scoring still follows frame rate.
            _distance += GameVelocity * Time.timeScale;
            // The integer score truncates the float distance, so 37.9 gives 37.
            _distancePoints = (int)_distance;

            _chunkManager.SetDistance (_distance);

            _scoreLabel.text = ""+_distancePoints;
        }
	}
}
