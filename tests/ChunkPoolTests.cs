/*
 * Checks that ChuncksManager builds chunks from pooled walls and takes them back, by setting a
 * travelled distance, stepping frames and reading which WallController objects sit under the
 * chunks root. Each test starts from a freshly reset EngineHost and a loaded GameScene whose only
 * available chunk is PlainChunk, so every spawn draws from the same chunk layout. EngineHost keeps
 * static state that every test class resets and reads, so the assembly turns off parallel test
 * runs to stop tests from overwriting each other's world.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ChunkPoolTests
{
    readonly GameScene _scene;
    readonly ChuncksManager _manager;

    public ChunkPoolTests()
    {
        EngineHost.Reset();
        _scene = GameScene.Load();
        _manager = _scene.Chunks;
        // With only one chunk to choose from, each spawn is predictable, so the tests can expect
        // fixed wall names and positions.
        _manager._chunksAvailable = new[] { _scene.PlainChunk };
        EngineHost.Step();
    }

    WallController[] Spawned()
    {
        // Children of the chunks root are read in child order, and any without a WallController
        // are dropped, so the array holds only walls.
        return _manager._chunksRoot.transform.Cast<Transform>().Select(t => t.GetComponent<WallController>()).Where(w => w != null).ToArray();
    }

    [Fact]
    public void ChunkSpawnPlacesPooledWallsUnderTheChunksRoot()
    {
        _manager.SetDistance(1f);

        var walls = Spawned();
        Assert.Equal(new[] { "RightWall", "LeftWall", "CollectablePack" }, walls.Select(w => w.name));
        Assert.All(walls, w => Assert.True(w.gameObject.activeSelf));
        // RightWall, the first wall spawned, is expected at this local position inside the chunks
        // root.
        Assert.Equal(new Vector3(200, 662 - 1024, 0), walls[0].transform.localPosition);
    }

    [Fact]
    public void ResetReturnsWallsAndEnablesTheOtherAnchors()
    {
        _manager.SetDistance(1f);
        var walls = Spawned();
        // The anchor is switched off by hand so the test can see Reset turn it back on.
        _scene.Game._yetiLogoAnchor.enabled = false;

        _manager.Reset();

        Assert.Empty(Spawned());
        Assert.All(walls, w => Assert.False(w.gameObject.activeSelf));
        // Returned walls hang under the manager's own transform rather than the chunks root, and
        // they are inactive there until they are reused.
        Assert.All(walls, w => Assert.Same(_manager.transform, w.transform.parent));
        Assert.True(_scene.Game._yetiLogoAnchor.enabled);
    }

    [Fact]
    public void WallPastOnePointThreeScreensReturnsItself()
    {
        _manager.SetDistance(1f);
        var first = Spawned()[0];
        var taller = Spawned()[1];
        // 960 is the stub's default Screen.height, so 960 * 1.3 is the mark in the test's name;
        // moving this far should take the first wall past it but leave the taller second wall
        // under the chunks root.
        _manager.SetDistance(1f + 960 * 1.3f + 1100);

        EngineHost.Step();

        Assert.False(first.gameObject.activeSelf);
        Assert.Same(_manager.transform, first.transform.parent);
        Assert.Same(_manager._chunksRoot.transform, taller.transform.parent);
    }

    [Fact]
    public void ReusedPackShowsItsCollectablesAgain()
    {
        _manager.SetDistance(1f);
        var pack = Spawned().Single(w => w.tag == "CollectablePack");
        var pickup = pack._collectables.transform.Find("Pickup0").gameObject;
        // Hiding a pickup stands for collecting it; after Reset and a new spawn, the same pooled
        // pack must show the pickup again.
        pickup.SetActive(false);
        _manager.Reset();

        _manager.SetDistance(1f);

        Assert.Same(pack, Spawned().Single(w => w.tag == "CollectablePack"));
        Assert.True(pickup.activeSelf);
    }
}
