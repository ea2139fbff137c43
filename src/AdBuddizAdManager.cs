/*
 * A Unity component whose ShowAd only writes a log message and whose Init does nothing.
 */
using UnityEngine;

public class AdBuddizAdManager : MonoBehaviour 
{
	public void Init()
	{

	}
	
	public void ShowAd()
	{
		Debug.Log("will show buddiz");
	}
}
