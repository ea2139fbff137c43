using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameRuleTests
{
    readonly GameScene _scene;

    public GameRuleTests()
    {
        EngineHost.Reset();
        _scene = GameScene.Load();
        _scene.Chunks._chunksAvailable = new[] { _scene.PlainChunk };
        EngineHost.Step();
    }

    [Theory]
    [InlineData(0, "Bronze")]
    [InlineData(500, "Bronze")]
    [InlineData(501, "Silver")]
    [InlineData(1501, "Gold")]
    public void TheMedalIsTheLastThresholdPassedStrictlyWithTheFirstAsFallback(int points, string medal)
    {
        _scene.GameOver.ShowGameOver(points, 0);

        Assert.Equal(new[] { medal }, _scene.GameOver._medals.Where(m => m.MedalSprite.activeSelf).Select(m => m.MedalSprite.name));
    }

    [Fact]
    public void TheBestIsKeptOnlyWhenStrictlyHigher()
    {
        _scene.GameOver.ShowGameOver(600, 1);
        Assert.True(_scene.GameOver._newBestArrow.activeSelf);

        _scene.GameOver.ShowGameOver(700, 0);
        Assert.False(_scene.GameOver._newBestArrow.activeSelf);
        _scene.GameOver.ShowGameOver(500, 0);

        Assert.False(_scene.GameOver._newBestArrow.activeSelf);
        Assert.Equal("700", _scene.GameOver._best.text);
        Assert.Equal(700, PlayerPrefs.GetInt(MainGameController.PlayerScoreSaveKey, 0));
    }

    [Fact]
    public void AWallIsTakenOnlyInTheDirectionOfTravel()
    {
        Assert.Null(_scene.Click("start"));
        EngineHost.Step(400);
        Assert.Null(_scene.Click("tap"));
        EngineHost.Step(5);
        var behind = new GameObject("WallBehind");
        behind.tag = "Wall";
        behind.AddComponent<BoxCollider>().size = new Vector3(40, 2000, 1);
        behind.transform.parent = _scene.Root.transform;
        behind.transform.localPosition = new Vector3(_scene.Hero.transform.localPosition.x + 40, 0, 0);

        EngineHost.Step(2);

        Assert.Equal(YetiCharacterController.YetiState.ChangingWalls, _scene.Hero.CurrentState);
    }

    [Fact]
    public void ATapIsUsedByOneJumpOnly()
    {
        Assert.Null(_scene.Click("start"));
        EngineHost.Step(400);
        Assert.Null(_scene.Click("tap"));
        EngineHost.Step(70);
        Assert.Equal(YetiCharacterController.YetiState.SnappedToWall, _scene.Hero.CurrentState);

        EngineHost.Step(900);

        Assert.Equal(YetiCharacterController.YetiState.Dead, _scene.Hero.CurrentState);
    }

    [Fact]
    public void TheInHouseAdComesAfterFiveThenFifteenThenThirtyFiveSessions()
    {
        var shown = new List<int>();
        for (int session = 1; session <= 56; session++)
        {
            _scene.InternalAds.GameSessionEnded();
            if (_scene.InternalAds._internalAdRoot.activeSelf) shown.Add(session);
            _scene.InternalAds._internalAdRoot.SetActive(false);
        }

        Assert.Equal(new[] { 6, 16, 36, 56 }, shown);
    }

    [Fact]
    public void AChunkIsSpawnedEvery1024OfDistance()
    {
        _scene.Chunks.SetDistance(1f);
        _scene.Chunks.SetDistance(1025f);
        Assert.Equal(4, _scene.Chunks._chunksRoot.transform.childCount);

        _scene.Chunks.SetDistance(1026f);

        Assert.Equal(7, _scene.Chunks._chunksRoot.transform.childCount);
    }
}
