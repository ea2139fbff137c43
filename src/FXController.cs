using UnityEngine;

/// <summary>
/// Poolable marker type used to pool collect effects.
/// </summary>
public class FXController : PoolableObject {

	// Use this for initialization
	void Start () {
	}
    
    // Update is called once per frame
	void Update () {
	
	}
}
