/*
 * Turns the first touch into down, hold and up callbacks for listeners subscribed to the three
 * public actions. Update polls touch 0 every frame unless input is paused. _inputDown records
 * whether a down has been raised, so a touch that starts moving after a flush still raises a down
 * before its first hold.
 */
using UnityEngine;
using System;


public class InputManager : MonoBehaviour
{
	

	bool _inputDown = false;
	bool _isPause = false;

	[NonSerialized]
	public Action<Vector3> EventInputDown;
	[NonSerialized]
	public Action<Vector3> EventInputUp;
	[NonSerialized]
	public Action<Vector3> EventInputHold;
	
	private static InputManager _instance;
	
  	public static InputManager Instance {
        get
        {
            if(!_instance) {
                _instance = FindObjectOfType(typeof(InputManager)) as InputManager;
                if (!_instance) {
                    var obj = new GameObject("InputManager");
                    _instance = obj.AddComponent(typeof (InputManager)) as InputManager;
                }
            }
            return _instance;
        }
    }

	// Use this for initialization
	void Start () 
	{
        // This is a global Unity setting, and it matches the single-touch handling below.
        Input.multiTouchEnabled = false;
	}

	public void SetPause( bool pause )
	{
		if( pause != _isPause ){
			// Clearing the down flag on a pause change means a finger held across it raises a
			// fresh down at its next move. If the finger lifts without moving, only an up is
			// raised.
			FlushInput();
		}
		
		_isPause = pause;
	}

	/// <summary>
	/// Update
	/// </summary>
	void Update () 
	{
		if( !_isPause ) 
		{
        		UpdateSingletouch();
		}
	}

	public void FlushInput()
	{
		_inputDown = false;
	}

    private void UpdateSingletouch() 
	{
        if (Input.touchCount > 0) 
		{
            Touch touch = Input.GetTouch(0);
            
            if (touch.phase == TouchPhase.Began)
            {
				_inputDown = true;
				if( EventInputDown != null )
					EventInputDown( touch.position );
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) 
			{
				_inputDown = false;
				if( EventInputUp != null )
					EventInputUp( touch.position );
            }
			else if (touch.phase == TouchPhase.Moved ) 
			{		
				if( !_inputDown ){
					_inputDown = true;
					if( EventInputDown != null )
						EventInputDown( touch.position );
				}
				if( EventInputHold != null )
					EventInputHold( touch.position );
			}
        }
    }
}
