/*
 * Routes the outcome of a rewarded video to callbacks. On success, AdViewd is raised if IsRevive
 * is set, otherwise VideoCompleted is raised. On failure, AdCanceled is raised if IsRevive is set,
 * otherwise a localized failure popup is shown. The revive flag is cleared after every result, so
 * a caller must set IsRevive again before each revive video.
 */
using System;
using UnityEngine;


/// <summary>
/// Does AdColony ad stuff
/// </summary>
public class AdColonyAdManager : MonoBehaviour
{
	private int _localReward = 0;
	
	public int LocalReward 
	{
		get { return _localReward; }
		set { _localReward = value; }
	}
	
	/// <summary>
	/// Each callback is null-checked before it is invoked, so any of them may be left unassigned.
	/// </summary>
	public Action AdViewd;
	public Action AdCanceled;
	
	public Action EnteringAd;
	
	private bool _isRevive = false;
	
	public bool IsRevive
	{
		get { return _isRevive; }
		set { _isRevive = value; }
	}
	
	private Action _videoCompleted;
	public Action VideoCompleted
	{
		get { return _videoCompleted; }
		set { _videoCompleted = value; }
	}
	
	
	public void Init() 
	{
	}

	
	public void OnV4VCResult(bool success, string name, int amount) 
	{
		if (success)
		{
			// If we're revivin a monster
			if (_isRevive)
			{
				if (AdViewd != null)
				{
					AdViewd();
				}
			}
			else
			{
				if (_videoCompleted != null)
				{
					_videoCompleted();
				}
				Debug.Log("V4VC SUCCESS: " + amount + " " + name);
			}
		}
		else
		{
			// If we're revivin a monster
			if (_isRevive)
			{
				if (AdCanceled != null)
				{
					AdCanceled();
				}
			}
			else
			{
				PopupController.Instance().CreateSingleButtonPopUp(LocaleManager.GetString("AdsFailedTitle"), LocaleManager.GetString("AdsFailed"), LocaleManager.GetString("ok"), null, string.Empty);
				Debug.Log("V4VC FAILED!");
			}
		}
	
		// Reset so that the next result is not treated as a revive unless the flag is set again.
		_isRevive = false;
	}
	public void OnVideoStarted()
	{
		Debug.Log("******************VIDEO STARTED******************");
	}
	
	public void OnVideoFinished()
	{
		Debug.Log("******************VIDEO FINISHED******************");
	}
	
	public void ShowVideo()
	{
	}
}
