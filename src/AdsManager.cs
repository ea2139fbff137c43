using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AdsManager : MonoBehaviour
{
	
	public enum AdType
	{
		Mediabrix,
		Tapjoy,
		AdColony,
		Vungle,
		ChartBoost,
		Heyzapp,
		AdBuddiz,
		Letang,
		Soma,
		AdMob
	}
	
	public bool _isAmazonPlatform;
	public bool _letangAvailable;
	
	private bool _hasInternetConnection = false;
	private bool _adsInitialized = false;
	private System.Action _offerComplete;
	
	public bool IsAmazonPlatform { get { return _isAmazonPlatform; } }
	public bool LetangAvailable { get { return _letangAvailable; } }
	
	private MediaBrixAdManager _mediaBrixAdManager;
	private AdColonyAdManager _adColonyManager;
	private VungleAdManager _vungleManager;
	private ChartBoostAdManager _chartBoostManager;
	private HeyzapAdManager _heyzapManager;
	private AdBuddizAdManager _adBuddizManager;
	private LetangAdManager _letangManager;
	private SomaAdManager _somaManager;
	private AdMobAdManager _adMobManager;
	
	public static bool _isDestroying = false;
	public static bool IsDestroying { get { return _isDestroying; } }
	
	public System.Action OfferComplete {
		get { return _offerComplete; }
		set { _offerComplete = value; }
	}
	
	private static AdsManager _instance;
	
	#region getters and setters
	public MediaBrixAdManager MediaBrixAdManager { get { return _mediaBrixAdManager; } set { _mediaBrixAdManager = value; } }
	public AdColonyAdManager AdColonyManager { get { return _adColonyManager; } set { _adColonyManager = value; } }
	public VungleAdManager VungleManager { get { return _vungleManager; } set { _vungleManager = value; } }
	public ChartBoostAdManager ChartBoostManager { get { return _chartBoostManager; } set { _chartBoostManager = value; } }
	public HeyzapAdManager HeyzapManager { get { return _heyzapManager; } set { _heyzapManager = value; } }
	public AdBuddizAdManager AdBuddizManager { get { return _adBuddizManager; } set { _adBuddizManager = value; } }
	public LetangAdManager LetangManager { get { return _letangManager; } set { _letangManager = value; } }
	public SomaAdManager SomaManager { get { return _somaManager; } set { _somaManager = value; } }
	public AdMobAdManager AdMobManager { get { return _adMobManager; } set { _adMobManager = value; } }
	#endregion
	
	public static AdsManager Instance { 
		get
		{
			if(_instance == null && !_isDestroying)
			{
				GameObject prefab = Resources.Load("Ads/AdsManager", typeof(GameObject)) as GameObject;
				GameObject go = (GameObject)GameObject.Instantiate(prefab);
				_instance = go.transform.GetComponent<AdsManager>();
				_instance.MediaBrixAdManager = _instance.gameObject.AddComponent<MediaBrixAdManager>();
				_instance.AdColonyManager = _instance.gameObject.AddComponent<AdColonyAdManager>();
				_instance.VungleManager = _instance.gameObject.AddComponent<VungleAdManager>();
				_instance.ChartBoostManager = _instance.gameObject.AddComponent<ChartBoostAdManager>();
				_instance.HeyzapManager = _instance.gameObject.AddComponent<HeyzapAdManager>();
				_instance.AdBuddizManager = _instance.gameObject.AddComponent<AdBuddizAdManager>();
				_instance.LetangManager = _instance.gameObject.AddComponent<LetangAdManager>();
				_instance.SomaManager = _instance.gameObject.AddComponent<SomaAdManager>();
				_instance.AdMobManager = _instance.gameObject.AddComponent<AdMobAdManager>();
		        DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance; 
		}
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		if(!_hasInternetConnection && Application.internetReachability != NetworkReachability.NotReachable)
		{
			_hasInternetConnection = true;
			Debug.Log("started ad manager");	
			StartCoroutine(InitAllNetworks());
		}
	}	
	
	public void OpenInterestitial()
	{
		Instance.HeyzapManager.ShowAd();		
	}
	
	public void callInterestitial(AdsManager.AdType adCompany)
	{
		if( _hasInternetConnection )
		{
			switch(adCompany)
			{
			case AdType.ChartBoost:
				_chartBoostManager.Load();
				break;
			default:
				Debug.Log("The selected social network does not exist!");
				break;
			}
		}
	}
	
	
	public void StartAdsManager()
	{
	}
	
	public IEnumerator InitAllNetworks()
	{
		if(!_adsInitialized && Application.internetReachability != NetworkReachability.NotReachable)
		{
			_adsInitialized = true;
			_instance.InitAdsNetworks(AdType.ChartBoost);
			_instance.InitAdsNetworks(AdType.AdMob);
		}
		yield return null;
	}
	
	public void InitAdsNetworks(AdsManager.AdType adCompany)
	{
		switch(adCompany)
		{
		case AdType.Mediabrix:
			_mediaBrixAdManager.InitMediabrix();
			break;
		case AdType.Tapjoy:
			break;
		case AdType.AdColony:
			_adColonyManager.Init();
			break;
		case AdType.Vungle:
			_vungleManager.Init();
			break;
		case AdType.ChartBoost:
			_chartBoostManager.Init();
			break;
		case AdType.Heyzapp:
			_heyzapManager.Init();
			break;
		case AdType.AdBuddiz:
			break;
		case AdType.Letang:
			_letangManager.Init();
			break;
		case AdType.Soma:
			_somaManager.Init();
			break;
		case AdType.AdMob:
			_adMobManager.Init();
			break;
		default:
			Debug.Log("The selected social network does not exist!");
			break;
		}
	}
	
	public void ScheaduleNotifications()
	{
	}
	
	// Cancel notifications
	private void CancelNotification(int notification)
	{		
		#if UNITY_ANDROID		
		if(notification != -1)
		{			
			EtceteraAndroid.cancelNotification(notification);
		}
		#endif
	}
	
	public void OnDestroy()
	{
		_isDestroying = true;
	}
}
