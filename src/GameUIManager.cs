/*
 * Scene-level singleton component: Instance returns the cached object, or else one found in the
 * scene, or else a new one on a fresh object. Nothing marks it to survive scene loads, so after a
 * load Unity's destroyed-object check makes the next access find or create another.
 */
using UnityEngine;

public class GameUIManager : MonoBehaviour
{
	private static GameUIManager _instance;
	
	public static GameUIManager Instance {
        get
        {
            if(!_instance) {
                _instance = FindObjectOfType(typeof(GameUIManager)) as GameUIManager;
                if (!_instance) {
                    var obj = new GameObject("GameUIManager");
                    _instance = obj.AddComponent(typeof (GameUIManager)) as GameUIManager;
                }
            }
            return _instance;
        }
    }

    public void Load()
	{
	
	}

	public void Unload()
	{
	
	}
	

	void Awake()
	{
		
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	void Update () 
	{
	}


	public void GameStarted()
	{

	}
}
