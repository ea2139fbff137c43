/*
 * Plays the pickup effect when a collectible is taken. Start registers this component as the
 * static instance and fills a pool from the single _collectibleFX model. SpawnNewCollectEffect
 * takes an effect from the pool by prefab name, parents it under _fxRoot at the owner's world
 * position, and restarts its sprite animation.
 */
using UnityEngine;

public class CollectibleManager : MonoBehaviour {

    public GameObject _fxRoot;
    public ObjectPoolModel _collectibleFX;
    private ObjectPool<FXController> _objectPool;
    
    // Use this for initialization
    void Start () {
        _instance = this;
        // _isDestroying is static, so clearing it here lets Instance return this manager even
        // after a previous manager was destroyed.
        _isDestroying = false;
        _objectPool = new ObjectPool<FXController>(this.gameObject, false);
        _objectPool.Allocate(_collectibleFX);
    }

    public void OnApplicationQuit(){
        _objectPool.ClearAll();
    }

    public void SpawnNewCollectEffect(GameObject owner){
        var newFX = _objectPool.AcquireObject(_collectibleFX.Prefab.name);
        
        // When the pool yields null, no effect is shown and the call just returns.
        if(newFX !=null){
            newFX.gameObject.transform.parent = _fxRoot.transform;
            newFX.Activate();
            newFX.transform.position = owner.transform.position;
            newFX.transform.rotation = Quaternion.identity;
            newFX.transform.localScale = new Vector3(1,1,1);

            var animation = newFX.GetComponent<UISpriteAnimation>();
            animation.Reset();
        }
    }

    /// <summary>
    /// Once destroyed, Instance returns null until a new manager starts, so late callers do not reach a dead manager.
    /// </summary>
    private static bool _isDestroying = false;
    private static CollectibleManager _instance;
    public static CollectibleManager Instance{
        get {
            if(_instance != null && !_isDestroying)
                return _instance;
            else
                return null;
        }
    }

    public void OnDestroy(){
        _isDestroying = true;
    }
}
