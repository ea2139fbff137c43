using UnityEngine;

/// <summary>
/// AdMob ad manager
/// </summary>
/// 
public class AdMobAdManager : MonoBehaviour
{
	private bool _adMobInited = false;
	private bool _bannerRdyToShow = false;
	private bool _bannerOpened = false;
	
	private string spaceId = string.Empty;
	
	public System.Action AdViewd;
	public System.Action AdCanceled;
	
	public System.Action EnteringAd;
	
	public bool BannerReadyToShow { get { return _bannerRdyToShow; }}
	
	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public void Init()
	{
		Debug.Log("inited admob");
		// ShowBanner does nothing until this is set. Calling Init twice subscribes each handler
		// twice.
		_adMobInited = true;
		
		// Listen for any AdMob events you want to be notified of
		AdMobAndroidManager.receivedAdEvent += onReceiveBannerEvent;
		AdMobAndroidManager.failedToReceiveAdEvent += noAdAvailableEvent;
		AdMobAndroidManager.willPresentScreenEvent += onWillOpenLandingPageEvent;
		AdMobAndroidManager.willDismissScreenEvent += onWillCloseLandingPageEvent;
		
		// Set up the AdMob singleton and request an ad
		spaceId = "YOUR_ADMOB_PUBLISHER_ID";
		AdMobAndroid.init(spaceId);
	}
	
	/// <summary>
	/// Shows the banner.
	/// </summary>
	public void ShowBanner()
	{
		if (!_adMobInited)
			return;
		
		Debug.Log("asking for a banner");
		AdMobAndroid.createBanner(AdMobAndroidAd.smart_banner, AdMobAdPlacement.BottomCenter);
	}

	
	/// <summary>
	/// Hides the banner.
	/// </summary>
	public void HideBanner()
	{
		AdMobAndroid.hideBanner(true);
	}
	/// <summary>
	/// Opens more games.
	/// </summary>
	public void OpenMoreGames()
	{
		Application.OpenURL("http://list.moregames.example/android?language=en&tag=moregames");
	}

	#region AdMob notification handlers
	
	/// <summary>
	/// On receive banner event.
	/// </summary>
	void onReceiveBannerEvent()
	{
		_bannerRdyToShow = true;
		// A new ad clears the opened flag, so an earlier click cannot report a view for it.
		_bannerOpened = false;
		Debug.Log("Banner Received");
	}
	
	
	/// <summary>
	/// No ad available event
	/// </summary>
	/// <param name='error'>
	/// Error.
	/// </param>
	void noAdAvailableEvent(string error)
	{
		_bannerRdyToShow = false;
		Debug.Log("no Ad Available: " + error);
	}
	
	
	/// <summary>
	/// On will open landing page event.
	/// </summary>
	void onWillOpenLandingPageEvent()
	{
		// The close handler reports only when this is set.
		_bannerOpened = true;
		if (EnteringAd != null)
		{
			EnteringAd();
		}
		Debug.Log("Banner clicked, opening landing page");
	}
	
	
	/// <summary>
	/// Raises the will close landing page event.
	/// </summary>
	void onWillCloseLandingPageEvent()
	{
		// Only one callback runs: AdCanceled fires just when AdViewd is null. The flag stays set
		// after closing until a new ad arrives.
		if (_bannerOpened)
		{
			if (AdViewd != null)
			{
				AdViewd();
			}
			else if (AdCanceled != null)
			{
				AdCanceled();
			}
		}
		
		Debug.Log("Closing banner");
	}
	
	#endregion
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		// While AdsManager.IsDestroying is set, the static plugin events keep their handlers.
		if (!AdsManager.IsDestroying)
		{
			// Remove all the event handlers
			AdMobAndroidManager.receivedAdEvent -= onReceiveBannerEvent;
			AdMobAndroidManager.failedToReceiveAdEvent -= noAdAvailableEvent;
			AdMobAndroidManager.willPresentScreenEvent -= onWillOpenLandingPageEvent;
			AdMobAndroidManager.willDismissScreenEvent -= onWillCloseLandingPageEvent;
		}
	}
}
