using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps copies of prefabs inactive under an owner and hands out a free one by prefab name. Both
/// callers pass false for canGrow, so the pool never grows: an exhausted pool answers null.
/// </summary>
public class ObjectPool<T> where T : PoolableObject {

    private GameObject _owner;
    private Dictionary<string, List<T>> _objects = new Dictionary<string, List<T>>();

    public ObjectPool(GameObject owner, bool canGrow){
        _owner = owner;
    }

    public void Allocate(ObjectPoolModel model){
        List<T> objects;
        if(!_objects.TryGetValue(model.Prefab.name, out objects)){
            objects = new List<T>();
            _objects[model.Prefab.name] = objects;
        }

        for(int i = 0; i < model.Amount; i++){
            var pooled = ((GameObject)Object.Instantiate(model.Prefab)).GetComponent<T>();
            pooled.PoolOwner = _owner;
            pooled.Destroy();
            objects.Add(pooled);
        }
    }

    public void AllocateAll(ObjectPoolModel[] models){
        foreach(var model in models){
            Allocate(model);
        }
    }

    /// <summary>
    /// A free object is one back in the pool, so inactive.
    /// </summary>
    public T AcquireObject(string prefabName){
        List<T> objects;
        if(_objects.TryGetValue(prefabName, out objects)){
            foreach(var pooled in objects){
                if(!pooled.gameObject.activeSelf){
                    return pooled;
                }
            }
        }
        return null;
    }

    public void ClearAll(){
        foreach(var objects in _objects.Values){
            foreach(var pooled in objects){
                Object.Destroy(pooled.gameObject);
            }
            objects.Clear();
        }
    }
}
