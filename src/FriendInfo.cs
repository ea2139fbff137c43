/*
 * Holds per-friend data in FriendInfo, whose properties read and write private fields without
 * checks, and sorts friends with SortFriendInfos, a comparer that orders FriendInfo objects by
 * Score from highest to lowest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

internal class SortFriendInfos :  IComparer<FriendInfo>
{
		
	/// <summary>
	/// Returns 1 when a scores lower, so sorting 40 and 90 puts 90 first; equal scores return 0,
	/// and a null argument throws when Score is read.
	/// </summary>
	public int Compare(FriendInfo a, FriendInfo b)
    {
		int aValue = a.Score;
		int bValue = b.Score;
		
       if(aValue < bValue)
       {
               return 1;
       } 
       else if(aValue > bValue)
       {
               return -1;
       }


               return 0;

    }
}

public class FriendInfo
{
	/// <summary>
	/// Until set, flags start false, score 0, and texture and strings null.
	/// </summary>
	private bool _isPlayer    = false;
	private bool _playThisGame = false;
	private int _score = 0;
	private Texture2D  _photoTexture = null;
	private string _photoURL         = null;
	private string _name             = null;
	private string _facebookID = null;
	
	
	public bool IsPlayer
	{
		get
		{
			return _isPlayer;
		}
		set
		{
			_isPlayer = value;
		}
	}
	
	public bool PlayThisGame
	{
		get
		{
			return _playThisGame;
		}
		set
		{
			_playThisGame = value;
		}
	}
	
	public int Score
	{
		get
		{
			return _score;
		}
		set
		{
			_score = value;
		}
	}
	
	public Texture2D PhotoTexture
	{
		get
		{
			return _photoTexture;
		}
		set
		{
			_photoTexture = value;
		}
	}
	public string PhotoURL
	{
		get
		{
			return _photoURL;
		}
		set
		{
			_photoURL = value;
		}
	}
	
	public string Name
	{
		get
		{
			return _name;
		}
		set
		{
			_name = value;
		}
	}
	
	public string FacebookID
	{
		get
		{
			return _facebookID;
		}
		set
		{
			_facebookID = value;
		}
	}
}
