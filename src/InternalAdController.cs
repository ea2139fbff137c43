/*
 * Decides after each finished session whether to show an ad, with growing gaps between ads. The
 * session count and the next trigger count persist in PlayerPrefs. When the count passes the
 * trigger, the trigger grows by double its current value, capped at _maxDistanceBetweenAds. Then
 * either an internal ad or the external cached ad is shown.
 */
using UnityEngine;

public class InternalAdController : MonoBehaviour {

    public GameObject[] _allAds;

    public int _amountOfInitialPlaysToShow = 5;
    private GameObject _currentAd;

    public GameObject _internalAdRoot;

    private int _currentDistanceBetweenAds;
    private int _gameSessionsPlayed;

    public int _maxDistanceBetweenAds = 20;

    // Use this for initialization
    void Start () {
        _gameSessionsPlayed = PlayerPrefs.GetInt("GameSessions", 0);

        _currentDistanceBetweenAds = PlayerPrefs.GetInt("DistanceBetweenAds", _amountOfInitialPlaysToShow);
    }
    
    public void GameSessionEnded(){
        _gameSessionsPlayed ++;

        PlayerPrefs.SetInt("GameSessions", _gameSessionsPlayed);

        // With the default 5 and cap 20, session 6 triggers an ad and the threshold becomes 5 + 10
        // = 15. Session 16 triggers and the threshold becomes 15 + 20 = 35; every later gap is 20.
        if(_gameSessionsPlayed > _currentDistanceBetweenAds){
            var newBetween = _currentDistanceBetweenAds * 2;
            if(newBetween > _maxDistanceBetweenAds){
                newBetween = _maxDistanceBetweenAds;
            }
            _currentDistanceBetweenAds += newBetween;
            PlayerPrefs.SetInt("DistanceBetweenAds", _currentDistanceBetweenAds);

            // A coin flip picks the internal ad, and the internal ad is also used whenever the
            // external ad is not cached.
            var callIntAd = Random.Range(0, 2);
            if(callIntAd == 1 || !AdsManager.Instance.ChartBoostManager.AdCached){
                CallInternalAd();
            } else {
                AdsManager.Instance.ChartBoostManager.ShowAd();
            }
        }
    }

    void CallInternalAd(){
        _internalAdRoot.SetActive(true);
        _internalAdRoot.SetActive(true);
        _currentAd = _allAds[Random.Range(0, _allAds.Length)];

        _currentAd.SetActive(true);
    }

    public void CloseAds(){
        _currentAd.SetActive(false);
        _internalAdRoot.SetActive(false);
    }

    public void KaZClicked(){
        if(AdsManager.Instance.IsAmazonPlatform){
            Application.OpenURL("http://www.amazon.com/dp/B00FKJQ6CW/");
        } else {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.prirolix.killallzombies");
        }
        
    }

	// Update is called once per frame
	void Update () {
	
	}
}
