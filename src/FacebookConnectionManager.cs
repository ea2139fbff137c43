/*
 * Keeps the game's Facebook session, the player's profile and the list of friends who play the
 * game in a small state machine, using the Prime31 Android plugin. Start subscribes to the
 * plugin's events and runs CheckFacebookStage, which picks a state from connectivity, session
 * validity and publish permissions. ChangeState then runs that state's entry action, such as the
 * two Graph requests of GetFriends. The friends reply requests the app's scores, and the scores
 * reply builds and sorts FriendsWithGame, then calls CheckFacebookStage again to reach Avaliable.
 * Update polls reachability each frame and, only in Avaliable, runs actions queued by
 * AddActionToQueue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Serializable so an icon texture can be assigned in the Unity inspector; Icon gives read-only
/// access to it.
/// </summary>
[System.Serializable]
public class BragHeroIcon
{
	public Texture2D _icon = null;
	public Texture2D Icon {
		get {
			return _icon;
		}
	}
	
}

public class FacebookConnectionManager : MonoBehaviour 
{
	/// <summary>
	/// IsFacebookAvaliable treats both GetFriends and Avaliable as usable, but only Avaliable
	/// drains the action queue or submits scores.
	/// </summary>
	public enum FacebookState
	{
		NoInternet,
		LogIn,
		GettingPermission,
		GetFriends,
		Avaliable,
		Unavaliable,
		FastLogin,
		
	}
	
	private string _gameLink  = string.Empty;
	public string _iconPath   = "links.example/game?x=a";
	
	
	public BragHeroIcon[] _heroIcons = null;
	
	/// <summary>
	/// Created on the first AddActionToQueue, so null means nothing was ever queued;
	/// ReauthorizationFail clears it without running anything.
	/// </summary>
	private List<System.Action> _actionQueue = null;
	/// <summary>
	/// Raised after the friend list has been rebuilt; FriendsRetrivedError below is raised when the
	/// login, player or friends request fails.
	/// </summary>
	public System.Action FriendsRetrieved         = null;
	public System.Action FriendsRetrivedError     = null;
	private System.Action<string, object> EventCompletion     = null;
	public System.Action MoneyAdded                           = null;
	
	private FriendInfo _playerInfo               = null;
	public FriendInfo PlayerInfo{
		get {
			return _playerInfo;
		}
		set {
			_playerInfo= value;
		}
	}
	
	/// <summary>
	/// Every friend from the last me/friends reply, before filtering on whether they have the game.
	/// </summary>
	private List<FriendInfo> _allFriends = null;
		public List<FriendInfo> AllFriends{
		get {
				return _allFriends;
		}
		set {
				_allFriends = value;
			}
		}
	/// <summary>
	/// Friends who have the game plus the player, sorted with SortFriendInfos; offline or without a
	/// session it holds only the player.
	/// </summary>
	private List<FriendInfo> _friendsWithGame = null;
		public List<FriendInfo> FriendsWithGame{
			get {
				return _friendsWithGame;
			}
			set {
				_friendsWithGame = value;
			}
		}
	
	/// <summary>
	/// Because ChangeState ignores a change to the current state, a first check that also finds no
	/// internet runs no entry action.
	/// </summary>
	private FacebookState _currentState = FacebookState.NoInternet;
	
	public bool  IsFacebookAvaliable()
	{
			
		return (_currentState == FacebookState.Avaliable || _currentState == FacebookState.GetFriends);
	}
	
	public void ProcessBrag()
	{
			
			StartCoroutine(Brag());
	}
	
	
	public IEnumerator Brag()
	{
			yield return null;
	}
	
	public void ImagePosted( string error, object result )
  {
    if( error != null )
    {
        Debug.LogError( "error posting image: " + error );
    }
  }
	
	/// <summary>
	/// Shows a no-connection or a success popup; passing this object with no function name leaves
	/// the popup button on its default, which dismisses it.
	/// </summary>
	private void BragFinished(string error, object result)
	{
		if( error != null )
    {
			PopupController.Instance().CreateSingleButtonPopUp(LocaleManager.GetString("NoConnection"), LocaleManager.GetString("NoConnectionMessage"), LocaleManager.GetString("ok"), this.gameObject);
			Debug.Log ("error on brag was: " + error);
    }
    else
    {
			PopupController.Instance().CreateSingleButtonPopUp(LocaleManager.GetString("PostSucessTitle"), LocaleManager.GetString("PostSucess"), LocaleManager.GetString("ok"), this.gameObject);
    }
		
	}
	
	// Use this for initialization
	void Start () 
	{
		InitFacebook();
	}
	
	/// <summary>
	/// Copies the queue and clears it before invoking, so an action that queues another does not
	/// change the list being enumerated; such new actions run on a later frame.
	/// </summary>
	private void UpdateActionQueuee()
	{	
				
		if (_currentState == FacebookState.Avaliable)
		{
			List<System.Action> tempActions = new List<System.Action>();
			foreach( System.Action a in _actionQueue)
			{
				tempActions.Add(a);
			}
			
			_actionQueue.Clear();
			
			foreach( System.Action b in tempActions)
			{
				b.Invoke();
			}
			
			tempActions.Clear();
		}
			
	}
	
	/// <summary>
	/// Only Avaliable and NoInternet react here: they drop to NoInternet when reachability is lost
	/// and re-check the session when it returns; the other states wait for plugin callbacks.
	/// </summary>
	private void UpdateStateMachine()
	{
		switch (_currentState)
		{
			case FacebookState.LogIn:
			break;
			
			case FacebookState.GettingPermission:
			break;
			
			case FacebookState.GetFriends:
			break;
			
			case FacebookState.Avaliable:
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
						ChangeState(FacebookState.NoInternet);
				}
			break;
			
			case FacebookState.NoInternet:
				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					CheckFacebookStage();
				}
			break;
	  }
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateStateMachine();
		if (_actionQueue != null) UpdateActionQueuee();
	}
	
	/// <summary>
	/// Destroys downloaded photos and clears the references, so GetPhoto or LoadFacebookPhotos will
	/// fetch them again.
	/// </summary>
	public void UnloadPhotos()
	{
		if (_friendsWithGame != null)
		{
			foreach (FriendInfo friend in _friendsWithGame)
			{
				DestroyImmediate(friend.PhotoTexture);
				friend.PhotoTexture = null;
			}
		}
	}
	
	/// <summary>
	/// True only when the session holds both publish_actions and publish_stream, the same pair the
	/// GettingPermission entry action requests.
	/// </summary>
	public bool HasAllPermissions()
	{
		List<object> perms = FacebookAndroid.getSessionPermissions();
		
		if (perms.Contains("publish_actions") && perms.Contains("publish_stream"))
		{
				return true;
		}
		
		return false;
	}
	
	
	private bool SessionValid()
	{
		return FacebookAndroid.isSessionValid();
	}
	
	//matchine state
	private void CheckFacebookStage()
	{
		// Offline gives NoInternet, and no valid session gives Unavaliable. Missing publish
		// permissions give GettingPermission. With permissions, the first pass copies the access
		// token and fetches friends, while a pass made from GetFriends or Avaliable settles on
		// Avaliable.
		Debug.Log ("checking Fb state");
		
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				Debug.Log ("no internet");
				
				ChangeState(FacebookState.NoInternet);
			}
			else if(SessionValid())
			{
					
				 if (!HasAllPermissions())
				 {
						Debug.Log("no permissions and first time, getting it");
						Debug.Log("DOES NOT HAVE ALL PERMISSIONS!");
						ChangeState(FacebookState.GettingPermission);
				 }
				
				
				
				
				
				else if (_currentState != FacebookState.Avaliable && _currentState != FacebookState.GetFriends)
				{
					
						// The Graph requests of GetFriends go through Facebook.instance, so it
						// needs the plugin's session token first.
						Facebook.instance.accessToken = FacebookAndroid.getAccessToken();
						CheckEverConnected();
						Debug.Log("getting friends " + Facebook.instance.accessToken);
						ChangeState(FacebookState.GetFriends);
						
				}
				else
				{
					CheckEverConnected();
					ChangeState(FacebookState.Avaliable);
				}
			}
			else
			{
				ChangeState(FacebookState.Unavaliable);
			}
		
		
	}
	
	public void InitFacebook()
	{
			
			
			// The plugin events are static, so OnDestroy must remove these same six handlers, or
			// they keep calling a destroyed component; calling this twice subscribes each handler
			// twice.
			FacebookManager.sessionOpenedEvent += FacebookLoggedIn;
			FacebookManager.loginFailedEvent += FacebookLoginFailed;
			FacebookManager.reauthorizationSucceededEvent += ReauthorizationSucess;
			FacebookManager.reauthorizationFailedEvent += ReauthorizationFail;
			FacebookManager.graphRequestCompletedEvent += GraphRequestResult;
			FacebookManager.graphRequestFailedEvent += GraphRequestFail;
			
			FacebookAndroid.init(false);
			
			CheckFacebookStage();
	}
	
	void OnDestroy()
	{
			FacebookManager.sessionOpenedEvent -= FacebookLoggedIn;
			FacebookManager.loginFailedEvent -= FacebookLoginFailed;
			FacebookManager.reauthorizationSucceededEvent -= ReauthorizationSucess;
			FacebookManager.reauthorizationFailedEvent -= ReauthorizationFail;
			FacebookManager.graphRequestCompletedEvent -= GraphRequestResult;
			FacebookManager.graphRequestFailedEvent -= GraphRequestFail;
	}
	
	
	
	public void ChangeState(FacebookState stateToChange)
	{
		// A request for the current state is ignored. Leaving GetFriends is refused until both the
		// friend list and the player profile exist, so earlier checks leave the state in
		// GetFriends. Otherwise the target's entry action runs first and the new state is stored
		// after it.
		if (stateToChange != _currentState)
		{
			bool possibleToChange = true;
			
			switch(_currentState)
			{
				case FacebookState.LogIn:
						
				break;
				case FacebookState.GettingPermission:
					
				break;
				case FacebookState.GetFriends:
					if (_friendsWithGame == null || _playerInfo == null)
					{
						possibleToChange = false;
					}
				break;
				case FacebookState.Avaliable:
					
				break;
				
				case FacebookState.NoInternet:
				break;
			}
			
			if (possibleToChange)
			{
				switch (stateToChange)
				{
					case FacebookState.LogIn:
						// LogIn only warns when offline; it starts no login here.
						if (Application.internetReachability == NetworkReachability.NotReachable)
						{
								PopupController.Instance().CreateSingleButtonPopUp(LocaleManager.GetString("NoConnection"), LocaleManager.GetString("NoConnectionMessage"), LocaleManager.GetString("ok"));
						}
					break;
					case FacebookState.GettingPermission:
						// The result arrives in ReauthorizationSucess or ReauthorizationFail.
						string[] perms = {"publish_actions", "publish_stream"}; 
						FacebookAndroid.reauthorizeWithPublishPermissions(perms, FacebookSessionDefaultAudience.Friends);
						
					break;
					case FacebookState.GetFriends:
						// Two independent requests: me fills the player profile, and me/friends
						// starts the friends, scores and selection chain; their replies may arrive
						// in either order.
						var playerFields = new Dictionary<string,object>();
						playerFields["fields"] = "id,name,picture";
						Facebook.instance.graphRequest("me", HTTPVerb.GET, playerFields, infoRecievedPlayer);
						
						var friendFields = new Dictionary<string,object>();
						friendFields["fields"] = "id,name,installed,picture";
						Facebook.instance.graphRequest("me/friends", HTTPVerb.GET, friendFields, infoRecievedFriends);
					break;
					case FacebookState.Avaliable:
						
						// The player is added only once, so repeated entries into Avaliable never
						// duplicate it; then the list is re-sorted.
						if (!_friendsWithGame.Contains(_playerInfo))
						{
							_friendsWithGame.Add(_playerInfo);
						}
						
						_friendsWithGame.Sort(new SortFriendInfos());
						
					break;
					
					case FacebookState.NoInternet:
					case FacebookState.Unavaliable:
						// Both fall back to a list holding only the player, so score screens still
						// have an entry.
						SetupOnlyPlayer();
					break;
				}
				
				
			_currentState = stateToChange;
				
				
				
			}
		}
	}
	
	
	
	public void FacebookLoginFailed( P31Error error )
	{
		
			// Shows a failure popup, re-checks the state and tells listeners that no friend list
			// will come.
			PopupController.Instance().CreateSingleButtonPopUp(LocaleManager.GetString("LoginFailedTitle"), LocaleManager.GetString("LoginFailed"), LocaleManager.GetString("ok"));
			CheckFacebookStage();
			
			if (FriendsRetrivedError != null)
			{
					FriendsRetrivedError.Invoke();
			}
	}
	
	
	
	public void FacebookLoggedIn()
	{
		
		
		CheckFacebookStage();
	}
	
	//This ocurrs when the user reauthorizes the app with the most recent session information
	private void ReauthorizationSucess()
	{
		Debug.Log("fb available");
		CheckEverConnected();
		// With the new permissions granted, fetches the profile and friends.
		ChangeState(FacebookState.GetFriends);
	}
	
	private void CheckEverConnected()
	{
	}
	
	
	//This ocurrs when the user cancels the authorization dialog or denies permissions
	private void ReauthorizationFail( P31Error error )
	{
			// Re-checks the state and drops every queued action, so none runs after permissions
			// were refused.
			Debug.Log ("fb available");
		CheckEverConnected();
		CheckFacebookStage();
		if (_actionQueue != null)
		{
			_actionQueue.Clear();
		}
	}
	
	//raw request results recieved
	private void GraphRequestResult( object Result)
	{
		
	}
	
	//request ocurrs when there is an error sending a graph request to Facebook
	private void GraphRequestFail( P31Error error )
	{
		Debug.Log ("Graph failed, cause: " + error.message);
	}
	
	private void scoresSubmited(string error, object result) 
	{
    if( error != null )
    {
        Debug.Log( "error posting score: " + error);
    }
	}
	
	private void infoRecievedPlayer(string error, object result)
	{
		// On success stores the profile as the player, marked as playing; on failure raises
		// FriendsRetrivedError and leaves any earlier profile in place.
		if(error != null)
		{
				if (FriendsRetrivedError != null)
				{
						FriendsRetrivedError.Invoke();
				}
		}
		else
		{
			_playerInfo = MakeFriendInfo((Dictionary<string, object>)result);
			_playerInfo.IsPlayer = true;
			_playerInfo.PlayThisGame = true;
		}
	}
	
	//a user of the graph as the game keeps it
	private FriendInfo MakeFriendInfo(Dictionary<string, object> user)
	{
		// Expects a Graph user with id and name; installed is optional and counts only when true,
		// and a picture entry must hold data.url. Example: {id "7", name "Ann"} gives PlayThisGame
		// false and an empty PhotoURL, which GetPhoto skips.
		FriendInfo friend = new FriendInfo();
		friend.FacebookID = (string)user["id"];
		friend.Name = (string)user["name"];
		friend.PlayThisGame = user.ContainsKey("installed") && (bool)user["installed"];
		friend.PhotoURL = string.Empty;
		
		if (user.ContainsKey("picture"))
		{
			Dictionary<string, object> picture = (Dictionary<string, object>)((Dictionary<string, object>)user["picture"])["data"];
			friend.PhotoURL = (string)picture["url"];
		}
		
		return friend;
	}
	
	
	
	private void infoRecievedFriends(string error, object result)
	{
		// On error logs out and re-checks the state; on success rebuilds AllFriends in the same
		// list object and asks for the app's scores before any filtering.
		if ( error != null )
    {
			Debug.Log("FacebookLog: info friends recieved error: " + error);
			if (FriendsRetrivedError != null)
			{
				FriendsRetrivedError.Invoke();
			}
			FacebookAndroid.logout();
			CheckFacebookStage();
    }
    else
    {
			Debug.Log("FacebookLog: got friends, will build list!");
			if (_allFriends != null)
			{
				_allFriends.Clear();
			}
			else 
			{
				_allFriends = new List<FriendInfo>();
			}
			
			foreach (object friend in (List<object>)((Dictionary<string, object>)result)["data"])
			{
				_allFriends.Add(MakeFriendInfo((Dictionary<string, object>)friend));
			}
			
			// Scores are fetched before friends are selected, so the sorted list already carries
			// them.
			Facebook.instance.graphRequest("app/scores", HTTPVerb.GET, new Dictionary<string,object>(), ScoresRecieved);
    }
	}
	
	private void ScoresRecieved(string error, object result)
	{
		// On error scores stay as they were, but selection below still runs, so the chain always
		// ends in SelectPlayersThatPlayedTheGame.
		if (error == null)
		{
			// The player is matched too, so the player's own stored score comes from the same
			// reply.
			List<FriendInfo> users = new List<FriendInfo>(_allFriends);
			users.Add(_playerInfo);
			
			foreach (object entry in (List<object>)((Dictionary<string, object>)result)["data"])
			{
				Dictionary<string, object> score = (Dictionary<string, object>)entry;
				string id = (string)((Dictionary<string, object>)score["user"])["id"];
				
				foreach (FriendInfo user in users)
				{
					// _playerInfo may still be null if the me request has not answered yet.
					if (user != null && user.FacebookID == id)
					{
						// The value must be boxed as a long; unboxing it straight to int would
						// throw, so it is unboxed to long and then converted.
						user.Score = (int)(long)score["score"];
					}
				}
			}
		}
		
		SelectPlayersThatPlayedTheGame();
	}
	
	
	private void SetupOnlyPlayer()
	{
		// Reuses the existing list object, so anyone holding FriendsWithGame sees the change; a
		// missing player is created with score 0, no photo and the localised name Player.
		if (_friendsWithGame == null)
		{
			_friendsWithGame = new List<FriendInfo>();
		}
		else
		{
			_friendsWithGame.Clear();
		}
		
		if (_playerInfo == null)
		{
				_playerInfo = new FriendInfo();
				_playerInfo.IsPlayer = true;
				_playerInfo.PlayThisGame = true;
				
				
				_playerInfo.Score = 0;
				_playerInfo.PhotoURL = string.Empty;
				_playerInfo.Name = LocaleManager.GetString("Player");
		}
		
		_friendsWithGame.Add(_playerInfo);
	}
	
	
	private void SelectPlayersThatPlayedTheGame()
	{
		
		// Keeps the friends who have the game and sorts them. The check that follows moves
		// GetFriends to Avaliable once the profile exists, which adds the player before
		// FriendsRetrieved fires.
		if (_friendsWithGame == null)
		{
			_friendsWithGame = new List<FriendInfo>();
		}
		else
		{
			_friendsWithGame.Clear();
		}
		
		foreach (FriendInfo friend in _allFriends)
		{
			if (friend.PlayThisGame)
			{
				_friendsWithGame.Add(friend);
			}
		}
		
		_friendsWithGame.Sort(new SortFriendInfos());
			
		CheckFacebookStage();
		
		if (FriendsRetrieved != null)
		{
			FriendsRetrieved.Invoke();
		}
	}
	
	public void AddActionToQueue(System.Action methodToAdd)
	{
		// Queued actions run once each, in the order added, on the first frame the state is
		// Avaliable.
		if (_actionQueue == null)
		{
			_actionQueue = new List<System.Action>();
		}
		
		_actionQueue.Add(methodToAdd);
	}
	
	public void PostMessage(string message)
	{
		// Opens the plugin's stream.publish dialog with a fixed post name and the given message.
		Dictionary<string, string> parms = new Dictionary<string, string>();
		parms.Add("name", "Kill All Zombies!");
		parms.Add("message", message);
		
		FacebookAndroid.showDialog("stream.publish", parms);
	}
	
	public void SubmitScore(int score)
	{
		Debug.Log ("trying to post score");
		
		// The Graph post happens only in Avaliable, but the local player entries always take the
		// new score and the list is re-sorted, so the ranking also updates offline.
		if (_currentState == FacebookState.Avaliable)
		{
			var dict = new Dictionary<string,object>();
    	dict["score"] = score.ToString();
			
			Facebook.instance.graphRequest("me/scores", HTTPVerb.POST, dict, scoresSubmited);
			
			Debug.Log ("posted: " + score.ToString());
		}
		
		if (_friendsWithGame != null)
		{
			foreach (FriendInfo friend in _friendsWithGame)
			{
				if (friend.IsPlayer)
				{
					friend.Score = score;
				}
			}
			
			_friendsWithGame.Sort(new SortFriendInfos());
		}
		
	}
	
	public FriendInfo GetPreviousFriendAtScore(int currentScore)
	{
		// Scans forward and returns the first entry scoring below currentScore, starting its photo
		// download if needed. With list scores 50, 30, 10 and currentScore 35 it returns the 30
		// entry, or null when none is lower.
		FriendInfo friend = null;
		
		for (int i = 0; i < _friendsWithGame.Count; i++)
		{
				FriendInfo fr = _friendsWithGame[i];
				
				if (fr != null && fr.Score < currentScore)
				{
						friend = fr;
						
						if (friend.PhotoTexture == null)
						{
							StartCoroutine(GetPhoto(friend));
						}
						
						break;
				}
		}
		
		return friend;
		
	}
	
	public FriendInfo GetNextFriendToBeat(int currentScore)
	{
		// Scans backward for the first entry scoring above currentScore. With the same 50, 30, 10
		// and 35 it skips 10 and 30 and returns the 50 entry.
		FriendInfo friend = null;
		
		for (int i = (_friendsWithGame.Count - 1); i >= 0; i--)
		{
				FriendInfo fr = _friendsWithGame[i];
				
				if (fr != null && fr.Score > currentScore)
				{
					friend = fr;
					
					if(friend.PhotoTexture == null)
					{
							StartCoroutine(GetPhoto(friend));
					}
					
					break;
				}
		}
		
		return friend;
	}

	public void PreloadPhotosForThisRun(int preloads)
	{
	}
	
	public void LoadFacebookPhotos()
	{	
		
		// Starts one download coroutine for each listed entry that has no texture yet.
		if (_friendsWithGame != null)
		{
			foreach (FriendInfo friend in _friendsWithGame)
			{
					if (friend.PhotoTexture == null)
					{
						StartCoroutine(GetPhoto(friend));
					}
			}
		}
	}
	
	public IEnumerator GetPhoto(FriendInfo info)
	{
		// Downloads only when online and a URL is known; the coroutine waits for the WWW request,
		// then stores its texture. A skipped entry stays without a texture until a later call.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (info.PhotoURL != string.Empty)
			{
				WWW textureFromNet = new WWW(info.PhotoURL);
				
				yield return textureFromNet;
				
				info.PhotoTexture = textureFromNet.texture;
			}
			else
			{
				yield return null;
			}
		}
	}
}
