/*
 * Wraps GameCircle sign-in and achievement loading in one persistent component. Authenticate
 * starts the AGS client when the service is not ready. When the service reports ready,
 * ServiceReady initializes the achievements client and requests the list. The list arrives
 * asynchronously in AchievementsRecieved and is cached in _amazonAchievements, which
 * GetAchievement searches. The event handlers are attached in Start and detached in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmazonGameCircleControl : MonoBehaviour
{
 	static AmazonGameCircleControl _instance = null;
 
  public static bool _isDestroying = false;

	/// <summary>
	/// Returns an instance already in the scene, or else builds one on a new object that is kept
	/// across scene loads. Once OnDestroy has set _isDestroying, it returns null rather than
	/// creating a new one.
	/// </summary>
	public static AmazonGameCircleControl Instance
	{
		get
		{
			if(_instance == null && !_isDestroying)
			{
				_instance = FindObjectOfType(typeof(AmazonGameCircleControl)) as AmazonGameCircleControl;
	
				// If it is still null, create a new instance
				if (!_instance)
				{
					GameObject obj = new GameObject("AmazonGameCircleControl");
					_instance = obj.AddComponent(typeof (AmazonGameCircleControl)) as AmazonGameCircleControl;
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
		return _instance;
		}
	}

  public List<AGSAchievement> _amazonAchievements = null;

  bool _achievementLoaded = false;


  public void Start()
  {
    // The handlers are attached in Start, so they exist only from this component's first frame on;
    // a ready event raised earlier is not received here.
    AGSClient.ServiceReadyEvent    += ServiceReady;

    AGSAchievementsClient.RequestAchievementsSucceededEvent += AchievementsRecieved;
    AGSAchievementsClient.RequestAchievementsFailedEvent    += AchievementsFailedToRecieve;

  }

  public void OnDestroy()
  {
    AGSClient.ServiceReadyEvent    -= ServiceReady;

    AGSAchievementsClient.RequestAchievementsSucceededEvent -= AchievementsRecieved;
    AGSAchievementsClient.RequestAchievementsFailedEvent    -= AchievementsFailedToRecieve;
    _isDestroying = true;
    _instance = null;
  }

  public List<AGSAchievement> AmazonAchievements 
  {
    get { return _amazonAchievements; }
    set { _amazonAchievements = value; }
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
    if( AGSClient.IsServiceReady() == false )
    {
      Debug.Log("Amazon Game Circle will authenticate");
      AGSClient.Init( false, true, false );
    }
   
  }

  public bool IsAuthenticated()
  {
    bool _authenticated = false;
    return _authenticated;
  }

  public void LoadAchievements()
  {
    // Only asks when the service is ready. The result is not returned here but delivered to
    // AchievementsRecieved or AchievementsFailedToRecieve.
    if( AGSClient.IsServiceReady() )
    {
      Debug.Log("AmazonGameCircleLog: asking for acheivs");
      AGSAchievementsClient.RequestAchievements();
    }
  }

  public void ServiceReady()
  {
    AGSAchievementsClient.Initialize();
    
    Debug.Log("Amazon Achievements requested!");
    AGSAchievementsClient.RequestAchievements();
  }

  public void AchievementsRecieved(List<AGSAchievement> allAchievements )
  {
     Debug.Log("AmazonGameCircleLog: all achievs recieved");
    _amazonAchievements = allAchievements;
  }

  public void AchievementsFailedToRecieve( string error )
  {
     Debug.Log("AmazonGameCircleLog: error on getting achievs: "+error);
  }

  public AGSAchievement GetAchievement( string identifier )
  {
    Debug.Log("AmazonGameCircleLog: getting achievement->"+ identifier.ToString()+" count ");
    if( _amazonAchievements == null )
      Debug.Log("achievements null");
    else
      Debug.Log("achievements count "+_amazonAchievements.Count.ToString());

    AGSAchievement selectedAchievement = null;

    // Returns null when no list has been received, the list is empty or no entry's id matches;
    // otherwise Find returns the first match.
    if( _amazonAchievements != null && _amazonAchievements.Count > 0 )
    {
      selectedAchievement = _amazonAchievements.Find( element => element.id == identifier );

      Debug.Log("found one");

    }

    return selectedAchievement;
  }

  
}
