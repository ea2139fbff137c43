/*
 * Wraps the Soma banner plugin. Init subscribes four SomaEventManager handlers and creates the
 * banner view, and ShowBanner then requests a new banner asynchronously, but only after Init has
 * run. The handlers track whether a banner has arrived and whether its landing page was opened.
 * When the landing page closes, AdViewd is raised, or AdCanceled only when AdViewd has no handler,
 * and either one only if the page was opened since the last banner arrived.
 */
using UnityEngine;

public class SomaAdManager : MonoBehaviour
{
	private int spaceId = 65824863;	
	
	bool _somaInited;
	bool _bannerRdyToShow;
  	bool _bannerOppened;
	
	public bool BannerReadyToShow
	{
		get{ return _bannerRdyToShow; }
	}
	
	public System.Action AdViewd;
	public System.Action AdCanceled;
	public System.Action EnteringAd;

	public void Init()
	{
		_somaInited = true;

	    SomaEventManager.onReceiveBannerEvent     += onReceiveBannerEvent;
	    SomaEventManager.noAdAvailableEvent       += noAdAvailableEvent;
	    SomaEventManager.onWillOpenLandingPageEvent  += onWillOpenLandingPageEvent;
	    SomaEventManager.onWillCloseLandingPageEvent += onWillCloseLandingPageEvent;

		SomaUnityPlugin.initBannerView(923874618, spaceId);
		
		
	}
	
	public void LoadPageEvent()
	{
		
	}
	
	public void ShowBanner()
	{
		if( _somaInited )
		{
			SomaUnityPlugin.asyncLoadNewBanner();
		}
		
		
	}
	
	private void onReceiveBannerEvent(){
	    _bannerRdyToShow = true;
	    // A new banner resets the opened flag, so a close event reports only a landing page opened
	    // from this banner.
	    _bannerOppened = false;
        Debug.Log("Banner Received");
	  }

	  private void noAdAvailableEvent(){
	    _bannerRdyToShow = false;
        Debug.Log("no Ad Available");
	  }
	  private void onWillOpenLandingPageEvent(){
	    _bannerOppened = true;
		if( EnteringAd != null )EnteringAd();
        Debug.Log("Banner clicked, opening landing page");
	  }

	  private void onWillCloseLandingPageEvent(){
	    if(_bannerOppened){
	      if (AdViewd != null)AdViewd ();
	      else if (AdCanceled != null) AdCanceled();
	    }
        Debug.Log("Closing banner");
	  }
	
	  /// <summary>
	  /// Removes the same four handlers that Init added, so the static events keep no reference to
	  /// this destroyed component.
	  /// </summary>
	  private void OnDestroy()
	  {
	    SomaEventManager.onReceiveBannerEvent     -= onReceiveBannerEvent;
	    SomaEventManager.noAdAvailableEvent       -= noAdAvailableEvent;
	    SomaEventManager.onWillOpenLandingPageEvent  -= onWillOpenLandingPageEvent;
	    SomaEventManager.onWillCloseLandingPageEvent -= onWillCloseLandingPageEvent;
	  }
}
