using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Singleton built from the "Analitics/AnaliticsManager" resource prefab, which must carry an
/// AnaliticsManager component.
/// </summary>
public class AnaliticsManager : MonoBehaviour
{
	static AnaliticsManager _instance = null;
	
	public static bool _isDestroying = false;

	public static AnaliticsManager Instance
	{
		get
		{
			if(_instance == null && !_isDestroying)
			{
				GameObject clientPrefab = Instantiate( Resources.Load("Analitics/AnaliticsManager") ) as GameObject;
				_instance = clientPrefab.GetComponent<AnaliticsManager>();
			}
			return _instance;
		}
	}
	
	string _flurryKey = string.Empty;
	bool _flurryStarted = false;
	bool _jailBroken = false;

	/// <summary>
	/// A null parameters dictionary selects the overload that logs the event name alone.
	/// </summary>
	public void RegisterFlurryEvent( string eventName, Dictionary<string, string> parameters, bool isTimed )
	{
		if( parameters != null ) {
			FlurryAndroid.logEvent( eventName, parameters, isTimed );
		}else {
			FlurryAndroid.logEvent( eventName, isTimed );
		}
	}

	public void StartSession()
	{
		// Only sets the flag; no Flurry session call is made here.
		if( !_flurryStarted ) {
			_flurryStarted = true;
		}
	}
	
	/// <summary>
	/// Builds a bucket label from num and a power of ten, e.g. num 345, decimals 2 gives "300-400";
	/// with isFive and num 745 gives "500-1000".
	/// </summary>
	string GetRangeInDecimals( int num, int decimals, bool isFive = false )
	{
		int count = 0;
		// Loop stops after decimals divisions, leaving the digits above the power of ten.
		while ( num > 0 )
		{
			count++;
			num /= 10;
			if( count >= decimals )
				break;
		}
		
		int pow = 1;
		for ( int i = 0; i < decimals; i++ )
		{
			pow *= 10;
		}
		
		if( isFive )
		{
			int extra = num % 10;
			if( extra < 5)
			{
				num -= extra;
			}
			else
			{
				// Rounds the last digit down to 0 or 5, e.g. 7 becomes 5 and 3 becomes 0.
				num -= ( extra - 5 );
			}
		}

		string lowerBound = (num *pow).ToString();
		string upperBound = ((num + (isFive ? 5 : 1))*pow).ToString();
		
		return lowerBound + "-"+ upperBound;
	}
	
	void Start () 
	{

	}

	public void OnDestroy()
	{
		_isDestroying = true;
	}

}
