/*
 * Checks single rules that the game's jobs depend on: medal thresholds, keeping the best score,
 * taking walls only ahead, one jump per tap, the schedule of the in-house ad and chunk spawning.
 * These tests call scene components directly and use the shared Load, Click and HeroX helpers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the game's jobs rest on.
public partial class GameJobTests
{
    [Theory]
    [InlineData(0, "Bronze")]
    [InlineData(500, "Bronze")]
    [InlineData(501, "Silver")]
    [InlineData(1501, "Gold")]
    public void TheMedalIsTheLastThresholdPassedStrictlyWithTheFirstAsFallback(int points, string medal)
    {
        Load();
        // Calls ShowGameOver directly, so the points are exact and no run is played.
        _scene.GameOver.ShowGameOver(points, 0);

        Assert.Equal(new[] { medal }, _scene.GameOver._medals.Where(m => m.MedalSprite.activeSelf).Select(m => m.MedalSprite.name));
    }

    [Fact]
    public void TheBestIsKeptOnlyWhenStrictlyHigher()
    {
        Load();
        _scene.GameOver.ShowGameOver(600, 1);
        // The arrow is shown for 600, the first saved score.
        Assert.True(_scene.GameOver._newBestArrow.activeSelf);

        _scene.GameOver.ShowGameOver(700, 0);
        Assert.False(_scene.GameOver._newBestArrow.activeSelf);
        _scene.GameOver.ShowGameOver(500, 0);

        Assert.False(_scene.GameOver._newBestArrow.activeSelf);
        Assert.Equal("700", _scene.GameOver._best.text);
        // The lower 500 leaves the stored best at 700.
        Assert.Equal(700, PlayerPrefs.GetInt(MainGameController.PlayerScoreSaveKey, 0));
    }

    GameObject WallAt(float x)
    {
        var wall = new GameObject("WallBehind");
        wall.tag = "Wall";
        wall.AddComponent<BoxCollider>().size = new Vector3(40, 2000, 1);
        wall.transform.parent = _scene.Root.transform;
        wall.transform.localPosition = new Vector3(x, 0, 0);
        return wall;
    }

    [Fact]
    public void AWallIsTakenOnlyInTheDirectionOfTravel()
    {
        Load();
        Click("start");
        // A wall 40 behind the hero at the start must not be taken: two frames later the hero is
        // still ChangingWalls and no error was logged.
        var behindAtStart = WallAt(HeroX - 40);
        EngineHost.Step(2);
        Assert.Equal(YetiCharacterController.YetiState.ChangingWalls, HeroState);
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
        Object.Destroy(behindAtStart);

        EngineHost.Step(398);
        Click("tap");
        EngineHost.Step(5);
        // Five frames into a crossing toward negative x, a wall 40 to the right lies behind the
        // hero and must also be passed by.
        WallAt(HeroX + 40);

        EngineHost.Step(2);

        Assert.Equal(YetiCharacterController.YetiState.ChangingWalls, HeroState);
    }

    [Fact]
    public void ATapIsUsedByOneJumpOnly()
    {
        Load();
        StartAndCross();
        Assert.Equal(YetiCharacterController.YetiState.SnappedToWall, HeroState);

        // The single tap is not reused, so the hero holds this wall until it ends and dies.
        EngineHost.Step(900);

        Assert.Equal(YetiCharacterController.YetiState.Dead, HeroState);
    }

    [Fact]
    public void TheInHouseAdComesAfterFiveThenFifteenThenThirtyFiveSessions()
    {
        Load();
        var shown = new List<int>();
        for (int session = 1; session <= 56; session++)
        {
            _scene.InternalAds.GameSessionEnded();
            if (_scene.InternalAds._internalAdRoot.activeSelf) shown.Add(session);
            // Hiding the root after each session lets every showing be seen; it appears on the
            // session after 5, 15, 35 and 55 have passed.
            _scene.InternalAds._internalAdRoot.SetActive(false);
        }

        Assert.Equal(new[] { 6, 16, 36, 56 }, shown);
    }

    [Fact]
    public void AChunkIsSpawnedEvery1024OfDistance()
    {
        Load();
        _scene.Chunks.SetDistance(1f);
        _scene.Chunks.SetDistance(1025f);
        // The counts are of children under _chunksRoot after each SetDistance call.
        Assert.Equal(4, _scene.Chunks._chunksRoot.transform.childCount);

        _scene.Chunks.SetDistance(1026f);

        Assert.Equal(7, _scene.Chunks._chunksRoot.transform.childCount);
    }
}
