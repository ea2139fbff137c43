/*
 * Persistent singleton component over the Play Game Services plugin for sign-in, achievements,
 * scores and leaderboards. Each report or load call first checks isSignedIn and does nothing while
 * the user is signed out. LoadAchievements fetches achievement metadata once and keeps it in
 * _googlePlayAchievements, which GetAchievement searches by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class GooglePlayServicesControl : MonoBehaviour
{
 	static GooglePlayServicesControl _instance = null;
 
  public static bool _isDestroying = false;

	/// <summary>
	/// Reuses an instance already in the scene, or else creates one kept across scene loads;
	/// returns null once _isDestroying is set.
	/// </summary>
	public static GooglePlayServicesControl Instance
	{
		get
		{
			if(_instance == null && !_isDestroying)
			{
				_instance = FindObjectOfType(typeof(GooglePlayServicesControl)) as GooglePlayServicesControl;
	
				// If it is still null, create a new instance
				if (!_instance)
				{
					GameObject obj = new GameObject("GooglePlayServicesControl");
					_instance = obj.AddComponent(typeof (GooglePlayServicesControl)) as GooglePlayServicesControl;
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
		return _instance;
		}
	}

  public List<GPGAchievementMetadata> _googlePlayAchievements = null;

  bool _achievementLoaded = false;


  public void Start()
  {

  }

  public void OnDestroy()
  {
    _isDestroying = true;
    _instance = null;
  }

  public List<GPGAchievementMetadata> GooglePlayAchievements 
  {
    get { return _googlePlayAchievements; }
    set { _googlePlayAchievements = value; }
  }

  public bool AchievementLoaded
  {
    get { return _achievementLoaded; }
    set { _achievementLoaded = value; }
  }

  public void Update()
  {

  }

  public void Authenticate()
  {
    if( PlayGameServices.isSignedIn() == false )
    {
      Debug.Log("PlayServices will authenticate");
      PlayGameServices.authenticate();
    }
  }

  public bool IsAuthenticated()
  {
    return PlayGameServices.isSignedIn();
  }

  public void ReportAchievement(string identifier, int amountToIncrease )
  {
     if (PlayGameServices.isSignedIn())
    {
      // Adds amountToIncrease to the achievement's progress rather than unlocking it directly.
      PlayGameServices.incrementAchievement(identifier, amountToIncrease);
    }
  }
	public void ReportScore( int score, string leaderBoardId)
  {
      if (PlayGameServices.isSignedIn())
    {
       // The plugin takes the leaderboard id first, the reverse of this method's parameter order.
       PlayGameServices.submitScore(leaderBoardId, score);
    }
  }

  public void RetrieveFriends( string leaderBoardId )
  {
    if (PlayGameServices.isSignedIn())
    {
        PlayGameServices.loadScoresForLeaderboard(leaderBoardId, GPGLeaderboardTimeScope.AllTime, false, false);
    }
  }

  public void LoadAchievements()
  {
    if (PlayGameServices.isSignedIn())
    {
      // Fetches only when nothing is cached, so once a non-empty list is held, later calls keep it
      // unchanged.
      if( _googlePlayAchievements == null || _googlePlayAchievements.Count == 0 )
      {
          _googlePlayAchievements = PlayGameServices.getAllAchievementMetadata();
      }
    }
  }

  public GPGAchievementMetadata GetAchievement( string identifier )
  {
    if( _googlePlayAchievements == null ){
      Debug.Log("achievements null");
    }
    else{
      Debug.Log("achievements count "+_googlePlayAchievements.Count.ToString());
    }

    GPGAchievementMetadata selectedAchievement = null;

    if( _googlePlayAchievements != null && _googlePlayAchievements.Count > 0 )
    {
      // Returns null if nothing is cached or no achievementId equals identifier.
      selectedAchievement = _googlePlayAchievements.Find( element => element.achievementId == identifier );
      Debug.Log("found one");
    }

    return selectedAchievement;
  }

  
}
