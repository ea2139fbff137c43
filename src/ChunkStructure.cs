/*
 * Asset describing one chunk: the walls it places, each with a prefab and a local pose, plus a
 * size value that defaults to 10.
 */
using UnityEngine;

public class ChunkStructure : ScriptableObject {

    public WallStructure[] _wallsInThisChunck;

    public float _chunkSize = 10f;

    void Start () {
	
	}
	
	void Update () {
	
	}

    public WallStructure[] WallsInThisChunck{
        get{
            return _wallsInThisChunck;
        }
        set {
            _wallsInThisChunck = value;
        }
    }

    public float ChunkSize{
        get {
            return _chunkSize;
        }
        set {
            _chunkSize = value;
        }
    }
}
