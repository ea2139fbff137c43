using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ChunkPoolTests
{
    readonly ChuncksManager _manager;
    readonly GameObject _chunksRoot;
    readonly GameObject _logo;

    public ChunkPoolTests()
    {
        EngineHost.Reset();
        var wall = EngineHost.Prefab(new GameObject("Wall"));
        wall.tag = "Wall";
        wall.AddComponent<BoxCollider>().size = new Vector3(40, 100, 1);
        wall.AddComponent<WallController>();
        var pack = EngineHost.Prefab(new GameObject("Pack"));
        pack.tag = "CollectablePack";
        pack.AddComponent<BoxCollider>();
        var collectables = new GameObject("Collectables");
        collectables.transform.parent = pack.transform;
        new GameObject("Pickup").transform.parent = collectables.transform;
        pack.AddComponent<WallController>()._collectables = collectables;
        var chunk = ScriptableObject.CreateInstance<ChunkStructure>();
        chunk._wallsInThisChunck = new[] {
            new WallStructure { _wallPrefab = wall, _positionOnChunk = new Vector3(200, 500, 0) },
            new WallStructure { _wallPrefab = pack, _positionOnChunk = new Vector3(0, 300, 0) } };

        var scene = new GameObject("Scene");
        scene.SetActive(false);
        _chunksRoot = new GameObject("Chunks");
        _chunksRoot.transform.parent = scene.transform;
        _logo = new GameObject("Logo");
        _logo.transform.parent = _chunksRoot.transform;
        _logo.AddComponent<UIAnchor>().enabled = false;
        var managerObject = new GameObject("ChunkManager");
        managerObject.transform.parent = scene.transform;
        _manager = managerObject.AddComponent<ChuncksManager>();
        _manager._chunksRoot = _chunksRoot;
        _manager._chunksAvailable = new[] { chunk };
        _manager._walls = new[] { new ObjectPoolModel { _prefab = wall, _amount = 4 }, new ObjectPoolModel { _prefab = pack, _amount = 1 } };
        scene.SetActive(true);
        EngineHost.Step();
    }

    WallController[] Spawned()
    {
        return _chunksRoot.transform.Cast<Transform>().Select(t => t.GetComponent<WallController>()).Where(w => w != null).ToArray();
    }

    [Fact]
    public void ChunkSpawnPlacesPooledWallsUnderTheChunksRoot()
    {
        _manager.SetDistance(1f);

        var walls = Spawned();
        Assert.Equal(2, walls.Length);
        Assert.All(walls, w => Assert.True(w.gameObject.activeSelf));
        Assert.Equal(new Vector3(200, 500 - 1024, 0), walls.Single(w => w.tag == "Wall").transform.localPosition);
    }

    [Fact]
    public void ResetReturnsWallsAndEnablesTheOtherAnchors()
    {
        _manager.SetDistance(1f);
        var walls = Spawned();

        _manager.Reset();

        Assert.Empty(Spawned());
        Assert.All(walls, w => Assert.False(w.gameObject.activeSelf));
        Assert.All(walls, w => Assert.Same(_manager.transform, w.transform.parent));
        Assert.True(_logo.GetComponent<UIAnchor>().enabled);
    }

    [Fact]
    public void WallPastOnePointThreeScreensReturnsItself()
    {
        _manager.SetDistance(1f);
        var first = Spawned().Single(w => w.tag == "Wall");
        _manager.SetDistance(1f + 960 * 1.3f + 700);

        EngineHost.Step();

        Assert.False(first.gameObject.activeSelf);
        Assert.Same(_manager.transform, first.transform.parent);
        Assert.True(Spawned().Single(w => w.tag == "Wall").gameObject.activeSelf);
    }

    [Fact]
    public void ReusedPackShowsItsCollectablesAgain()
    {
        _manager.SetDistance(1f);
        var pack = Spawned().Single(w => w.tag == "CollectablePack");
        var pickup = pack._collectables.transform.Find("Pickup").gameObject;
        pickup.SetActive(false);
        _manager.Reset();

        _manager.SetDistance(1f);

        Assert.Same(pack, Spawned().Single(w => w.tag == "CollectablePack"));
        Assert.True(pickup.activeSelf);
    }
}
