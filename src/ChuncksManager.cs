/*
 * Spawns and scrolls the level's wall chunks. Start fills an object pool of WallController
 * instances from the _walls models. SetDistance receives the run distance, shifts every child of
 * _chunksRoot by the distance gained, and spawns a random chunk once the distance passes the spawn
 * threshold. Each chunk's walls come from the pool and are placed one designed screen height
 * lower. Reset sends wall and collectable-pack children back through Destroy and re-enables the
 * anchors of the other children.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChuncksManager : MonoBehaviour {

    public GameObject _chunksRoot;
    public ChunkStructure[] _chunksAvailable;

    private ObjectPool<WallController> _objectPool;
    public ObjectPoolModel[] _walls;
    private ChunkStructure _currentChunk;

    private float _distance;
    private float _distanceToSpawnNextChunck;
    /// <summary>
    /// Forces a spawn on the first SetDistance call, even at distance 0, where the threshold test
    /// alone would fail.
    /// </summary>
    private bool _firstChunk = true;

	// Use this for initialization
	void Start () {
        _objectPool = new ObjectPool<WallController>(this.gameObject, false);
        _objectPool.AllocateAll(_walls);
	}

    public void Reset(){
        _distance = 0f;
        _distanceToSpawnNextChunck = 0f;

        // Walls are released in a second loop, after the root's children have been enumerated, so
        // the child set does not change during the enumeration.
        var toDestroy = new List<WallController>();
        foreach(Transform child in _chunksRoot.transform){
            if(child.gameObject.tag == "Wall" || child.gameObject.tag == "CollectablePack" ){
                toDestroy.Add(child.GetComponent<WallController>());
            } else {
                child.GetComponent<UIAnchor>().enabled = true;
            }
        }

        foreach(var wall in toDestroy){
            wall.Destroy();
        }
    }

    public void SetDistance(float distance){
        // Only the change since the last call moves the children. For example, going from 10.5 to
        // 12 raises every child's local y by 1.5.
        var distanceChanged = distance - _distance;

        foreach(Transform child in _chunksRoot.transform){
            child.localPosition = new Vector3(child.localPosition.x, child.localPosition.y + distanceChanged, child.localPosition.z);
        }

        _distance = distance;

        if(_firstChunk || _distance > _distanceToSpawnNextChunck){
            SpawnNewChunck();
        }
    }
	
	// Update is called once per frame
	void Update () {
        if(MainGameController.Instance.CurrentGameState == MainGameController.GameState.Running){
            if(_distance >= _distanceToSpawnNextChunck){
                SpawnNewChunck();
            }
        }
	}

    void GameOver(){

    }

    void SpawnNewChunck(){
        _firstChunk = false;
        var newChunck = _chunksAvailable[Random.Range(0, _chunksAvailable.Length)];

        // The next chunk is due after one more designed screen height of distance. For example,
        // spawning at 300 sets the threshold to 1324.
        _distanceToSpawnNextChunck = _distance + MainGameController.SCREEN_SIZE_DESIGNED;

        foreach(var wall in newChunck.WallsInThisChunck){
            CreateWall(_chunksRoot, wall);
        }

        _currentChunk = newChunck;
    }

    public void OnApplicationQuit(){
        _objectPool.ClearAll();
    }

    public WallController CreateWall(GameObject owner, WallStructure wallToCreate){
        var wall = _objectPool.AcquireObject(wallToCreate.WallPrefab.name);
        
        if(wall !=null){
            wall.Activate();

            wall.transform.parent = owner.transform;
            wall.transform.localPosition = Vector3.zero;
            wall.transform.localRotation = Quaternion.identity;
            wall.transform.localScale = Vector3.one;

            // x is scaled by the screen aspect factor. y is lowered by one designed screen height,
            // so the wall starts a screen lower and the upward shift in SetDistance moves it up
            // from there.
            wall.transform.localPosition = new Vector3(wallToCreate.PositionOnChunk.x * MainGameController.ScreenDesignRatioFactor(),
                                    wallToCreate.PositionOnChunk.y - MainGameController.SCREEN_SIZE_DESIGNED,
                                        wallToCreate.PositionOnChunk.z);

            wall.transform.localRotation = wallToCreate.RotationOnChunk;
        }

        return wall;
    }
}
