/*
 * Holds the callbacks and a revive flag that other code sets and reads. VungleShowVideo stores
 * isRevive in IsRevive and does nothing with amount. Init and the result methods have empty
 * bodies.
 */
using System;
using UnityEngine;

public class VungleAdManager : MonoBehaviour
{	
	int _reward;
    
    public bool IsRevive { get; set; }
    public System.Action AdViewd;
    public System.Action AdCanceled;
    public System.Action EnteringAd;
    
    #region Overrides

    // Use this for initialization
	public void Init(){
	}

	public void VungleShowVideo(int amount, bool isRevive = false){
        IsRevive = isRevive;
	}
	
	public void VideoWatchSucessfull(double timeWatched, double totalDuration)
	{
	}

	void VideoFailed(){
	}

    #endregion

    #region Properties

    private System.Action _videoCompleted;

    public System.Action VideoCompleted
    {
        get { return _videoCompleted; }
        set { _videoCompleted = value; }
    }

    #endregion
}
