/*
 * Inspector-editable pair: a medal object and the score a run must exceed to earn it.
 */
using UnityEngine;
using System;

[Serializable()]
public class MedalConfig {

	public GameObject _medalSprite;
	public int _minimumPointRange;

	public GameObject MedalSprite{
		get{
			return _medalSprite;
		}
	}

	public int MinimumPointRange{
		get{ 
			return _minimumPointRange;
		}
	}
}
