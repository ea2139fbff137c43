/*
 * Main menu screen. TapToStartPressed raises StartGame, which the game controller subscribes to,
 * and then hides the menu; ShowMainScreen shows it again. Start sets the static Instance that
 * other controllers read.
 */
using UnityEngine;
using System;

public class MainScreenController : MonoBehaviour {

    public Action StartGame;

    public GameObject _uiRoot;

    private static MainScreenController _instance;
    public static MainScreenController Instance{
        get{
            return _instance;
        }
    }

	// Use this for initialization
	void Start () {
        _instance = this;
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void RateMePressed(){
        EtceteraAndroid.askForReviewNow("Having fun?", "Please Rate Us!", AdsManager.Instance.IsAmazonPlatform);
    }

    public void TapToStartPressed(){
        if(enabled){
            if(StartGame !=null){
                StartGame();
            }

            _uiRoot.SetActive(false);
        }
    }

    public void ShowMainScreen(){
        _uiRoot.SetActive(true);
    }
}
