/*
 * Passes game events on to the AdunionIns plugin. Init starts the plugin, each Show method asks
 * for a full-screen ad tagged with a fixed placement string or for a bottom-middle banner, and
 * OnDestroy destroys the plugin's ads. Every method first checks
 * AdsManager.Instance.LetangAvailable and does nothing when it is false.
 */
using UnityEngine;

public class LetangAdManager : MonoBehaviour
{	
	bool _adAvailable;
    
    public bool AdAvailable
    {
    	get { return _adAvailable; }
    }

	public void Init()
    {
		// The flag is read again on every call rather than stored here, so a change after Init
		// takes effect on the next call.
		if( AdsManager.Instance.LetangAvailable )
		{
            Debug.Log("letang inited");
            AdunionIns.Instance.InitAdunionInsCs();
		}
	}

	public void ShowGameStartAd()
	{
		if( AdsManager.Instance.LetangAvailable )
		{
            AdunionIns.Instance.ShowFullScreenAdCs("gamestart");
		}
	}

	public void ShowGamePauseAd()
	{
		if( AdsManager.Instance.LetangAvailable )
		{
            AdunionIns.Instance.ShowFullScreenAdCs("gamepause");
		}		
	}

	public void ShowGameExitAd()
	{
		if( AdsManager.Instance.LetangAvailable )
		{
            AdunionIns.Instance.ShowFullScreenAdCs("gameexit");
		}		
	}

	public void ShowGameGiftAd()
	{
		if( AdsManager.Instance.LetangAvailable )
		{
            AdunionIns.Instance.ShowFullScreenAdCs("gamegift");
		}
	}

	public void ShowGameDefaultAd()
	{
		if( AdsManager.Instance.LetangAvailable )
		{
            AdunionIns.Instance.ShowFullScreenAdCs("gamedefault");
		}
	}

	public void ShowBannerAd()
	{
		if( AdsManager.Instance.LetangAvailable )
		{
            AdunionIns.Instance.ShowBannerAdCs(AdUnionBannerPos.POS_MID_BOTTOM);
		}
	}
	
	void OnDestroy()
	{
		if( AdsManager.Instance.LetangAvailable )
		{
            AdunionIns.Instance.DestroyAdsCs();
		}
	}
}
