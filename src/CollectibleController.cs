using UnityEngine;

public class CollectibleController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Hides itself after starting the effect so it cannot be collected twice.
    /// </summary>
    void OnTriggerEnter(Collider other){
        if(other.tag == "Hero"){
            CollectibleManager.Instance.SpawnNewCollectEffect(gameObject);
            gameObject.SetActive(false);
        }
        
    }
}
