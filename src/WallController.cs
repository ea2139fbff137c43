/*
 * Pooled wall. Each time it is enabled it turns its collectables back on, so a reused wall shows
 * them again. Once its local y minus its collider height exceeds 1.3 screen heights, it calls
 * Destroy.
 */
using UnityEngine;

public class WallController : PoolableObject {

    private BoxCollider collider;

    public GameObject _collectables;

	// Use this for initialization
	void Start () {
        collider = GetComponent<BoxCollider>();
	}

    void OnEnable(){
        if(_collectables !=null){
            var random = Random.Range(0,2);

            _collectables.SetActive(true);
            foreach(Transform t in _collectables.transform){
                t.gameObject.SetActive(true);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        var yPos = transform.localPosition.y - (collider.size.y);

        if(yPos > Screen.height * 1.3f){
            Destroy();
        }
	}
}
