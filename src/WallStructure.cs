/*
 * Description of one wall inside a chunk: the prefab whose name selects the pooled object, and the
 * local rotation and position the chunk manager applies, with x scaled and y offset there.
 */
using UnityEngine;
using System;

[Serializable()]
public class WallStructure {

    public GameObject _wallPrefab;

    public Quaternion _rotationOnChunk;
    public Vector3 _positionOnChunk;

    void Start () {
	
	}
	
	void Update () {
	
	}

    public GameObject WallPrefab{
        get {
            return _wallPrefab;
        }
        set {
            _wallPrefab = value;
        }
    }

    public Quaternion RotationOnChunk{
        get {
            return _rotationOnChunk;
        }
        set {
            _rotationOnChunk = value;
        }
    }

    public Vector3 PositionOnChunk{
        get {
            return _positionOnChunk;
        }
        set {
            _positionOnChunk = value;
        }
    }
}
