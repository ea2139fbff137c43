using UnityEngine;

/// <summary>
/// An object handed out by an ObjectPool: Activate takes it out of the pool, Destroy gives it back.
/// </summary>
public class PoolableObject : MonoBehaviour {

    private GameObject _poolOwner;
    public GameObject PoolOwner{
        get{
            return _poolOwner;
        }set{
            _poolOwner = value;
        }
    }

    /// <summary>
    /// Making it active runs OnEnable, so a reused object can set itself up again.
    /// </summary>
    public void Activate(){
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Back in the pool: inactive and under the pool's owner again.
    /// </summary>
    public void Destroy(){
        gameObject.SetActive(false);
        transform.parent = _poolOwner.transform;
    }
}
