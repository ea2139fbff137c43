using UnityEngine;
using System;

/// <summary>
/// Inspector entry for ObjectPool: the prefab to pool and how many copies of it to make.
/// </summary>
[Serializable()]
public class ObjectPoolModel {

	public GameObject _prefab;
	public int _amount;

	public GameObject Prefab{
		get{
			return _prefab;
		}
	}

	public int Amount{
		get{ 
			return _amount;
		}
	}
}
