/*
 * Drives Heyzap interstitials: Init starts the SDK, registers AdCallbackHandle as the display
 * listener and fetches the first ad. AdCallbackHandle maps the SDK's state strings to the optional
 * EnteringAd, AdViewd and AdCanceled actions and to the _adAvailable flag. ShowAd shows an ad if
 * one is ready. Otherwise it refetches and, unless IsRevive is set, asks Chartboost to cache an
 * ad.
 */
using UnityEngine;

public class HeyzapAdManager : MonoBehaviour {
	
	private const int HeyzapPublisherId = 0;
	
	private bool _adAvailable = false;
	
	public bool AdAvailable { get { return _adAvailable; } }
	
	public System.Action AdViewd;
	public System.Action AdCanceled;
	public System.Action EnteringAd;
    private bool _isRevive = false;
	
	public bool IsRevive { 
		get { return _isRevive; } 
		set { _isRevive = value; }
	}
	
	public void Init()
	{	
		Debug.Log("heyzap inited");
		HeyzapAds.start(HeyzapAds.FLAG_NO_OPTIONS, HeyzapPublisherId);
		HeyzapAds.setDisplayListener(AdCallbackHandle);
		FetchAd();
		
	}
	
	public void FetchAd()
	{
		Debug.Log("heyzap fetch started");
		HZInterstitialAdAndroid.fetch("KAZ");
	}
	
	public void AdCallbackHandle(string adState, string adTag)
	{
		if(adState == "show")
		{
			if(EnteringAd != null)
				EnteringAd();
		}
		
		
		if(adState == "hide")
		{
			if(AdViewd != null)
				AdViewd();
			
			Debug.Log("heyzap closed");
		}
		
		if(adState == "failed")
		{		
			if(AdCanceled != null)
				AdCanceled();
		}
		
		if(adState == "available")
		{
			Debug.Log("heyzap ad fetched sucessfully");
			_adAvailable = true;
		}
			
		
		if(adState == "fetch_failed")
		{
			Debug.Log("heyzap ad fetch failed!");
			_adAvailable = false;
		}
			
		
	}
	
	public void ShowAd()
	{
		if(HZInterstitialAd.isAvailable("KAZ"))
		{
			HZInterstitialAd.show("KAZ");
		}
		else
		{
			FetchAd();
			if(!_isRevive)
				AdsManager.Instance.ChartBoostManager.Load();		
		}
		
		// IsRevive applies to a single ShowAd call only, so it is cleared whether or not an ad was
		// shown.
		_isRevive = false;
		
	}
	
	void OnDestroy()
	{	
	}
}
