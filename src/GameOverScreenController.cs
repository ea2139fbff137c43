/*
 * Shows the end-of-run screen. ShowGameOver adds a bonus of collectables times
 * _collectablePointMultiplier to the distance points. It then shows the medal for the highest
 * bracket the score exceeds and stores any new best in PlayerPrefs under the shared save key.
 * EndPressed raises BackToMainScreen and hides the screen and its medals.
 */
using UnityEngine;
using System;

public class GameOverScreenController : MonoBehaviour {

    public Action BackToMainScreen;

	public GameObject _uiRoot;

	public UILabel _bonus;
	public UILabel _score;
	public UILabel _best;

	public GameObject _newBestArrow;

	public MedalConfig[] _medals;

	private int _bestScore;

    private static GameOverScreenController _instance;
	public static GameOverScreenController Instance{
		get{
			return _instance;
		}
	}
    
    public int _collectablePointMultiplier = 100;
    
	// Use this for initialization
	void Start () {
		_uiRoot.SetActive(false);
		_instance = this;

		foreach(var medal in _medals){
			medal.MedalSprite.SetActive(false);
		}

		_bestScore = PlayerPrefs.GetInt(MainGameController.PlayerScoreSaveKey, 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void EndPressed(){
        if(enabled){
            if(BackToMainScreen !=null){
                BackToMainScreen();
            }

            foreach(var medal in _medals){
                medal.MedalSprite.SetActive(false);
            }
            _uiRoot.SetActive(false);
        }
	}

	public void ShowGameOver(int points, int collectables){
		_uiRoot.SetActive(true);
        _bonus.text = ""+(collectables * _collectablePointMultiplier);

        var finalScore = points + (collectables * _collectablePointMultiplier);

		_score.text = ""+finalScore;

		foreach(var medal in _medals){
			medal.MedalSprite.SetActive(false);
		}

        // Medals must be ordered by rising MinimumPointRange, because the loop stops at the first
        // bracket the score does not exceed. For example, ranges 0, 500 and 1000 with a score of
        // 700 select index 1. A score not above the first range still shows medal 0.
        var medalIndex = 0;
		for(int i = 0; i < _medals.Length; i++){
			if(finalScore > _medals[i].MinimumPointRange){
                medalIndex = i;
            } else {
                break;
            }
		}

        if(finalScore > _bestScore){
            _newBestArrow.SetActive(true);
            _bestScore = finalScore;
            PlayerPrefs.SetInt(MainGameController.PlayerScoreSaveKey, _bestScore);
        } else {
            _newBestArrow.SetActive(false);
        }

        _best.text = ""+_bestScore;
		_medals[medalIndex].MedalSprite.SetActive(true);
	}
}
