/*
 * Persistent singleton component exposing friend counts, an achievement-loaded flag and report
 * calls. Instance finds an existing component in the scene or creates one on a new object kept
 * across scene loads. OnDestroy sets _isDestroying, so Instance then returns null instead of
 * building a replacement.
 */
using UnityEngine;

public class GameCenterControl : MonoBehaviour
{
 	static GameCenterControl _instance = null;
 
  public static bool _isDestroying = false;

	public static GameCenterControl Instance
	{
		get
		{
			if(_instance == null && !_isDestroying)
			{
				_instance = FindObjectOfType(typeof(GameCenterControl)) as GameCenterControl;
	
				// If it is still null, create a new instance
				if (!_instance)
				{
					GameObject obj = new GameObject("GameCenterControl");
					_instance = obj.AddComponent(typeof (GameCenterControl)) as GameCenterControl;
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
		return _instance;
		}
	}

  /// <summary>
  /// Both counts can be read by any caller but set only inside this class.
  /// </summary>
  public int TotalFriendsCount { get; private set; }
  public int GameFriendsCount  { get; private set; }
  


  bool _receivedTotalFriendsCount = false;
  bool _receivedGameFriendsCount  = false;
  bool _achievementLoaded = false;


  public void Start()
  {

  }

  public void OnDestroy()
  {
    _isDestroying = true;
    _instance = null;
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
  }

  public bool IsAuthenticated()
  {
    bool _authenticated = false;

    return _authenticated;
  }

  
  public void ShowCompletionBanner()
  {
  }

  public void ReportAchievement( string identifier, float percent)
  {
  }
	public void ReportScore( int score, string leaderBoardId)
  {
  }
  
  
  public void RetrieveFriends()
  {
  }

  public void LoadAchievements()
  {
  }

  /// <summary>
  /// Responds to a reported achievement by calling LoadAchievements.
  /// </summary>
  public void OnReportAchievement(string identifier)
  {
    LoadAchievements();
  }

}
