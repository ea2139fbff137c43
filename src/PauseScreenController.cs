/*
 * Pause overlay. PausePressed toggles pause by setting Time.timeScale to 0 or 1, shows or hides
 * the overlay, and raises PauseStarted or PauseEnded. HomePressed always unpauses and raises
 * ResetGame. Game movement is multiplied by Time.timeScale, so a scale of 0 freezes the run.
 */
using UnityEngine;
using System;

public class PauseScreenController : MonoBehaviour {

    public GameObject _uiRoot;

    public Action PauseStarted;
    public Action PauseEnded;

    public Action ResetGame;

    private static PauseScreenController _instance;
    public static PauseScreenController Instance{
        get {
            return _instance;
        }
    }
    private bool _paused = false;

	// Use this for initialization
	void Start () {
        _uiRoot.SetActive(false);
        _instance = this;
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void PausePressed (){
        if(enabled){
            if(_paused){
                Time.timeScale = 1f;

                _paused = false;
                _uiRoot.SetActive(false);

                if(PauseEnded !=null){
                    PauseEnded();
                }
            } else {
                Time.timeScale = 0f;
                _paused = true;
                _uiRoot.SetActive(true);

                if(PauseStarted !=null){
                    PauseStarted();
                }
            }
        }
    }

    public void HomePressed(){
        if(enabled){
            // The time scale is restored before ResetGame, so the next run does not start frozen.
            Time.timeScale = 1f;
            _paused = false;
            _uiRoot.SetActive(false);

            if(ResetGame !=null){
                ResetGame();
            }
        }
    }
}
