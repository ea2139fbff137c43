using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MediaBrixAdManager : MonoBehaviour
{

	private const string AmazonViewsIdentifier  = "kindle_views";
	private const string AmazonFlexIdentifier  = "kindle_flex";
	private const string AmazonRewardsIdentifier  = "kindle_rewards";
	private const string AmazonZoneIdentifier  = "Android_UA";
	
	private const string AndroidViewsIdentifier  = "Android_Views";
	private const string AndroidFlexIdentifier  = "Android_Flex";
	private const string AndroidRewardsIdentifier  = "Android_Rewards";
	private const string AndroidZoneIdentifier  = "Android_UA";

    public enum MediaBrixAdType{ Flex, View, Reward, Zone, None };
    private MediaBrixAdType _adTypeToCall = MediaBrixAdType.None;
	
	
	public static string serverURL = "http://mobile15.mediabrix.com/manifest";
	
	public static string appID = "YOUR_MEDIABRIX_APP_ID";
	
	public static string AmazonAppID = "YOUR_MEDIABRIX_APP_ID";
	
	 private string FlexID = string.Empty;
	 private string ViewsID = string.Empty;
	 private string RewardID = string.Empty;
	 private string ZoneID = string.Empty;

	
	public Dictionary<string, string> _mbStrings;
	
	bool _mediabrixAvaliable;
	bool _zoneAvaliable;
	bool _flexAvaliable;
	bool _rewardAvaliable;
	bool _viewAvaliable;
	bool _rewardGranted;
	
	private bool _fuckUsOverBlocker = true;
	
	private string _lastRewrad = "0";
	
	public bool MediabrixAvaliable { set{ _mediabrixAvaliable = value; } get{ return _mediabrixAvaliable;} }
	public bool ZoneAvaliable { set{ _zoneAvaliable = value; } get{ return _zoneAvaliable;} }
	public bool FlexAvaliable { set{ _flexAvaliable = value; } get{ return _flexAvaliable;} }
	public bool RewardAvaliable { set{ _rewardAvaliable = value; } get{ return _rewardAvaliable;} }
	public bool ViewAvaliable { set{ _viewAvaliable = value; } get{ return _viewAvaliable;} }
	public bool RewardGranted { set{ _rewardGranted = value; } get{ return _rewardGranted;} }

	
	// this are defined by others
	public System.Action AdFinished;
	public System.Action RewardChanged;
	public System.Action AdCanceled;
	public System.Action AdResponseRecieved;

	public void InitMediabrix()
	{
		_mbStrings = new Dictionary<string, string>();

		// The paid check runs as a coroutine, so the blocker keeps its default of true until the
		// server answers, and zone requests made before then go to flex.
		StartCoroutine (CheckIfMediabrixPaidUs()); // checks if the ads are paid or not
	}

	private IEnumerator CheckIfMediabrixPaidUs()
	{
		if( Application.internetReachability != NetworkReachability.NotReachable ) // internet connection needed
		{
			WWW mbPaid = new WWW("http://www.gamestudio.example/files/mbPaid.php");
			yield return mbPaid; // wait for server response
			
			if( mbPaid.error == null ) // see if something went wrong
			{
                Debug.Log(mbPaid.text);
				
				Debug.Log("got server text: " + mbPaid.text);
				// Only the exact text "false" turns the blocker on; any other reply, including an
				// empty one, turns it off, while a network error or no connection leaves it at its
				// default of true.
				if( mbPaid.text.Equals("false") ) _fuckUsOverBlocker = true; // if the server says false, anoying ads ON
				else _fuckUsOverBlocker = false; // everything is ok, anoy less ads please
				
			}
		}
	}

    private bool _startingRateUs = false;

	private float _timeWhenLeftForRate;

    private bool _duringAd = false;
	
	// Call and start a mediaBrix Zone ad
	public void StartMediaBrixZone()
	{
		
		Debug.Log("starting zone: " + ZoneID);
		
		if( _mediabrixAvaliable ) // only load it if the media brix if available
		{
			
			// While the blocker is on, a zone request is sent to flex instead, so _adTypeToCall
			// becomes Flex and a later OnAdReady marks flex ready, not zone.
			if( _fuckUsOverBlocker == true )
			{
				StartMediaBrixFlex(); // redirect to an anoyier case
			}
			else{
		
				Debug.Log("avaliable, asked for a load");
				_adTypeToCall = MediaBrixAdType.Zone;
				SetUpZoneVars();
			}
		}
		
		else
		{
			// if its not avaliable we just move on....
			if( AdCanceled != null )AdCanceled();

			Debug.Log("media brix not avaliable");
		}
	
	}
		
	// Call and start a mediaBrix flex ad
	public void StartMediaBrixFlex()
	{
		
        Debug.Log("starting flex");


        if (_mediabrixAvaliable) // only load it if the media brix if available
        {

            Debug.Log("avaliable, asked for a load");
            _adTypeToCall = MediaBrixAdType.Flex;
            SetUpFlexVars();

        }

        else
        {
            // if its not avaliable we just move on....
            if (AdCanceled != null) AdCanceled();

            Debug.Log("media brix not avaliable");
        }

	}

    public void StartMediaBrixViews()
    {
        if (_mediabrixAvaliable) // only load it if the media brix if available
        {
            Debug.Log("starting media brix View");

            // Views and rewards only record the requested type; no strings are set up, unlike zone
            // and flex.
            _adTypeToCall = MediaBrixAdType.View;
        }
        else
        {
            // if its not avaliable we just move on....
            if (AdCanceled != null) AdCanceled();

            Debug.Log("media brix not avaliable");
        }
    }

    public void StartMediaBrixRewards() // for free character
    {
        if (_mediabrixAvaliable) // only load it if the media brix if available
        {
            Debug.Log("starting media Reward");
            _adTypeToCall = MediaBrixAdType.Reward;
        }
        else
        {
            // if its not avaliable we just move on....
            if (AdCanceled != null) AdCanceled();

            Debug.Log("media brix not avaliable");
        }
    }
	
	public void RateUs()
	{	
	}

    #region Apper tapper

    // this are not using mediabrisk but are because we are calling them from within the media brix array
    public void OpenChartBoost()
    {
        AdsManager.Instance.ChartBoostManager.Load();

    }

    public void OpenHeyZap()
    {
        AdsManager.Instance.HeyzapManager.ShowAd();

    }

    public void OpenMediaBrixZone()
    {
        Debug.Log("popup zone reached");
        
    }
	
    public void OpenMediaBrixFlex()
    {
        Debug.Log("popup flex reached");

    }
	
	public void OpenMediaBrixViews()
	{	
        Debug.Log("popup views reached");
        AdsManager.Instance.MediaBrixAdManager.StartMediaBrixViews();
    }
	
	public void OpenMediaBrixReward()
	{
        Debug.Log("popup rewards reached");

    }
	
    #endregion

    #region MediaBrix API Responses

    public void OnStarted(string message)
    {
        _mediabrixAvaliable = true;
        Debug.Log("onServiceReady :" + message);
        
    }

    public void onError(string message)
    {
        Debug.Log("onError: " + message);
        _duringAd = false;

        Debug.Log("during ad false");
        // just move on, no ad is really avaliable

        // try the anoying ad
        if (_adTypeToCall == MediaBrixAdType.Reward) StartMediaBrixZone();

        else if (AdCanceled != null) AdCanceled();


    }

    public void onServiceNotReady(string message)
    {
        _duringAd = false;

        Debug.Log("during ad false");
        Debug.Log("onServiceNotReady :" + message);
    }
    #endregion


	
	
	public void SetUpZoneVars()
	{
		// The dictionary is cleared first so the Add calls do not throw on a duplicate key;
		// InitMediabrix must run before this or _mbStrings is null.
		_mbStrings.Clear();
		_mbStrings.Add("title", LocaleManager.GetString("MBZoneTitleText"));
		_mbStrings.Add("loadingText", LocaleManager.GetString("MBZoneLoadingText"));
	}
	
	public void SetUpFlexVars()
	{
		_mbStrings.Clear();
		_mbStrings.Add("title", LocaleManager.GetString("MBFlexTitleText"));
		_mbStrings.Add("loadingText", LocaleManager.GetString("MBFlexLoadingText"));
	}
	
	
	
	/// <summary>
	/// Readiness is recorded against the last requested type, so a new Start call before the ad is
	/// ready changes which flag gets set.
	/// </summary>
	public void OnAdReady(string message)
    {
        if (AdResponseRecieved != null) AdResponseRecieved();

        Debug.Log("onAdDidLoad: " + _adTypeToCall);

        switch (_adTypeToCall)
        {
		
		  case MediaBrixAdType.Zone: _zoneAvaliable = true; break;
		   case MediaBrixAdType.Flex: _flexAvaliable = true; break;
		   // View and reward loads also arm _rewardGranted, so only these ad types can trigger
		   // RewardChanged later.
		   case MediaBrixAdType.View: Debug.Log("view ready to show!"); _viewAvaliable = true; _rewardGranted = true; break;
		   case MediaBrixAdType.Reward: _rewardAvaliable = true; _rewardGranted = true; break;
           
        }
    }
	
	public void ShowViewAd()
	{
		if( _viewAvaliable ) // only show if its avaliable
		{
            Debug.Log("MEDIABRIX view available");
			
			_duringAd = true;

            Debug.Log("during ad true");
			
		}
		
		else
		{
            Debug.Log("MEDIABRIX view not available");
			
			// just move on, no ad is really avaliable
			if( AdCanceled != null )AdCanceled();
		
		}
		
		// The ready flag is cleared whether or not the ad was shown, so each loaded ad can be used
		// at most once.
		_viewAvaliable = false; // consume the ad
		
	}
	
	public void ShowRewardAd()
	{
        Debug.Log("no ads available, canceling");
        
        if (_rewardAvaliable) // only show if its avaliable
        {
            _duringAd = true;

            Debug.Log("during ad true");
        }
        else
        {
            if (AdCanceled != null) AdCanceled();
        }
		
		_rewardAvaliable = false;
		
	}
	
	public void ShowZoneAd()
	{
		
		// Mirrors the redirect in StartMediaBrixZone; with the blocker on, the zone flag is left
		// untouched.
		if( _fuckUsOverBlocker == true )
		{
			ShowFlexAd(); // redirect to an anoyier case
		}
		else{
		
			if( _zoneAvaliable ) // only show if its avaliable
			{
				_duringAd = true;

                Debug.Log("during ad true");
			}
			else
			{
				// just move on, no ad is really avaliable
				if( AdCanceled != null )AdCanceled();
			
			}
		
			_zoneAvaliable = false;
		}
		
	}
	
	public void ShowFlexAd()
	{
		
			if( _flexAvaliable ) // only show if its avaliable
			{
			    _duringAd = true;
                
                Debug.Log("during ad true");
			}
			else
			{
				// just move on, no ad is really avaliable
				if( AdCanceled != null )AdCanceled();
			
			}
		
			_flexAvaliable = false;
		
	}

    public void OnAdUnavailable(string message)
    {
        Debug.Log("onAdLoadFailed: " + message);

        // Unlike onError, this also raises AdResponseRecieved after the fallback or cancel, so
        // waiting callers are released either way.
        if (_adTypeToCall == MediaBrixAdType.Reward) StartMediaBrixZone();

        else if (AdCanceled != null) AdCanceled();

        if (AdResponseRecieved != null) AdResponseRecieved();
			
	
    }
	
   
    public void OnAdClosed(string message)
    {
        _duringAd = false;

        Debug.Log("onAdDidClose: " + message);

        if (AdFinished != null) AdFinished();
    }

    public void OnAdRewardConfirmation(string message)
    {

        // _rewardGranted is cleared before RewardChanged fires, so a repeated confirmation pays
        // out at most once per loaded ad.
        if (_rewardGranted == true)
        {
            _rewardGranted = false;

            Debug.Log("reward did change: " + message);

            if (RewardChanged != null) RewardChanged();

            if (_adTypeToCall == MediaBrixAdType.Reward)
            {
                // The popup only appears for the reward type; views still raise RewardChanged but
                // show no popup.
                PopupController.Instance().CreateSingleButtonPopUp(LocaleManager.GetString("SponsorCurrencyTitle"), LocaleManager.GetString("SponsorCurrency") + " 200 " + LocaleManager.GetString("SponsorCurrencyCoins"), LocaleManager.GetString("ok"), null, string.Empty);
            }


            Debug.Log("onRewardsDidChange: " + message);
        }
        
    }

    // calls to restart the ad again on the main thread, because its boogered up otherwise
    private IEnumerator RestartAd()
    {
        Debug.Log("back from the ad, on ienumerator");
        yield return new WaitForSeconds(1f); // wait 1 second

        Debug.Log("ad was halted by menu");
        
        if(_duringAd)
        {
            if(AdCanceled != null)AdCanceled();
            else Debug.Log("AdCanceled is null");
                
        }

    }

    private void Update()
    {
           
    }

    public void OnDestroy()
    {
        return;
    }
  
    
    private void OnApplicationPause(bool focusStatus)
    {
        
		// they are going to iap review page
        if (focusStatus == true && _startingRateUs == true)
        {
            Debug.Log("went to review");
            _timeWhenLeftForRate = Time.realtimeSinceStartup;
        }
		
		// if they came back and were in review
		else if( _startingRateUs == true )
		{
			Debug.Log("review finished..." + (int)(Time.realtimeSinceStartup - _timeWhenLeftForRate) );
			
			// if it was longer than 5 seconds, they went to review - good
			if( (Time.realtimeSinceStartup - _timeWhenLeftForRate) > 5.0f )
			{
				Debug.Log("positive!");
			}
			
			_startingRateUs = false; // user came back
		}
		
		
		// if its coming back to the game
        if (focusStatus == true)
        {
        }
		
		// it its going back to review page
        else if (_mediabrixAvaliable == true && _duringAd == true)
		{
            Debug.Log("back from ad, and during ad is true");
            StartCoroutine(RestartAd());
		}
    }


  
    
}
