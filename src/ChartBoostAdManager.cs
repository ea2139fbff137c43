/*
 * Wraps the Chartboost Android plugin's interstitials: Init subscribes to three plugin events and
 * starts the SDK with credentials picked by the AdsManager Amazon flag, and Load asks the plugin
 * to cache an interstitial. The cache events set or clear _adCached, and OnDestroy removes the
 * same three handlers that Init added.
 */
using UnityEngine;

public class ChartBoostAdManager : MonoBehaviour {
	
	private bool _adCached = false;
	
	public bool AdCached { get { return _adCached; } }
	
	public void Init()
	{			
		Debug.Log("entered on init of chartboost");
		ChartBoostAndroidManager.didCacheInterstitialEvent += CacheAdComplete;
		ChartBoostAndroidManager.didFailToLoadInterstitialEvent += CacheAdfailed;
		ChartBoostAndroidManager.didFinishInterstitialEvent += ShowAdComplete;
		
		if(AdsManager.Instance.IsAmazonPlatform)
		{
			ChartBoostAndroid.init("YOUR_AMAZON_CHARTBOOST_APP_ID","YOUR_AMAZON_CHARTBOOST_APP_SIGNATURE");
		}
		else
		{
			ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE");	
		}
		
		
		ChartBoostAndroid.onStart();
	}
	
	public void Load()
	{	
		 	
		Debug.Log("loading a chartboostAd");
		ChartBoostAndroid.cacheInterstitial(null);
	}
	
	public void CacheAdComplete(string location)
	{
		Debug.Log("load complete");
		_adCached = true;
	}
	
	public void CacheAdfailed(string location)
	{
		_adCached = false;
		Debug.Log("load failed");
		
	}
	
	public void ShowAdComplete(string location)
	{
		Debug.Log("show complete ");
			
	}
	
	public void ShowAd()
	{			
		_adCached = false;
		// The plugin's own cache state decides whether to show, not _adCached, which is cleared
		// first. Load then runs either way, so a new interstitial is requested after every call.
		bool isCached = ChartBoostAndroid.hasCachedInterstitial(null);
		if(isCached)
		{	
			Debug.Log("has chartboost cache");
			ChartBoostAndroid.showInterstitial(null);	
		}	
		Load();
	}
	
	void OnDestroy()
	{
		ChartBoostAndroid.onDestroy();
		ChartBoostAndroidManager.didCacheInterstitialEvent -= CacheAdComplete;
		ChartBoostAndroidManager.didFailToLoadInterstitialEvent -= CacheAdfailed;
		ChartBoostAndroidManager.didFinishInterstitialEvent -= ShowAdComplete;
	}
	
}
