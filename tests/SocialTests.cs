using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
    public SocialTests()
    {
        EngineHost.Reset();
        GameScene.FillResources();
    }

    static FacebookConnectionManager Facebook()
    {
        var facebook = new GameObject("Facebook").AddComponent<FacebookConnectionManager>();
        EngineHost.Step();
        return facebook;
    }

    static FriendInfo Friend(string name, int score)
    {
        return new FriendInfo { Name = name, Score = score, PhotoURL = string.Empty, PlayThisGame = true };
    }

    [Fact]
    public void WithoutASessionThePlayerIsAloneAndALoginFailureShowsItsPopup()
    {
        var facebook = Facebook();

        Assert.Contains("FacebookAndroid.init(False)", EngineHost.Log);
        Assert.False(facebook.IsFacebookAvaliable());
        Assert.True(facebook.FriendsWithGame.Single().IsPlayer);
        facebook.SubmitScore(50);
        Assert.Equal(50, facebook.PlayerInfo.Score);
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Facebook.graphRequest"));

        FacebookManager.loginFailed("denied");
        Assert.True(PopupController.Instance().gameObject.activeSelf);
        Assert.Equal(LocaleManager.GetString("LoginFailedTitle"), PopupController.Instance()._titleTextLabel.text);
    }

    [Fact]
    public void ASessionAsksForPermissionsThenGetsFriendsAndALaterCheckMakesItAvailable()
    {
        var facebook = Facebook();
        int ran = 0;
        facebook.AddActionToQueue(() => ran++);

        FacebookManager.sessionOpened("token");
        Assert.Contains("FacebookAndroid.reauthorizeWithPublishPermissions(publish_actions, publish_stream, Friends)", EngineHost.Log);
        FacebookManager.reauthorizationSucceeded();
        EngineHost.Step();
        Assert.True(facebook.IsFacebookAvaliable());
        Assert.Equal(0, ran);

        FacebookManager.sessionOpened("token");
        EngineHost.Step(2);
        Assert.Equal(1, ran);

        Application.internetReachability = NetworkReachability.NotReachable;
        EngineHost.Step();
        Assert.False(facebook.IsFacebookAvaliable());
        Assert.True(facebook.FriendsWithGame.Single().IsPlayer);
    }

    [Fact]
    public void WhenAvailableScoresGoToTheGraphAndFriendsAreWalkedByScore()
    {
        var facebook = Facebook();
        FacebookManager.sessionOpened("token");
        FacebookManager.reauthorizationSucceeded();
        var high = Friend("High", 300);
        var low = Friend("Low", 100);
        facebook.FriendsWithGame = new List<FriendInfo> { low, high };
        FacebookManager.sessionOpened("token");
        EngineHost.Step();
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));

        facebook.SubmitScore(200);
        facebook.PostMessage("Beat me");

        Assert.Contains("Facebook.graphRequest(me/scores, POST, score=200)", EngineHost.Log);
        Assert.Equal(new[] { high, facebook.PlayerInfo, low }, facebook.FriendsWithGame);
        Assert.Same(high, facebook.GetNextFriendToBeat(200));
        Assert.Same(low, facebook.GetPreviousFriendAtScore(200));
        Assert.Contains("FacebookAndroid.showDialog(stream.publish, name=Kill All Zombies!, message=Beat me)", EngineHost.Log);
    }

    [Fact]
    public void PlayGameServicesCallsGoThroughOnlyWhenSignedInAndMetadataIsFetchedOnce()
    {
        var services = GooglePlayServicesControl.Instance;
        services.ReportAchievement("first", 1);
        services.ReportScore(10, "board");
        services.RetrieveFriends("board");
        services.LoadAchievements();
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("PlayGameServices.") && !l.StartsWith("PlayGameServices.authenticate"));
        services.Authenticate();
        PlayGameServices.authenticationSucceeded();
        services.Authenticate();
        Assert.Single(EngineHost.Log, "PlayGameServices.authenticate()");

        PlayGameServices.achievementMetadataLoaded(new List<GPGAchievementMetadata> { new GPGAchievementMetadata { achievementId = "first" } });
        services.ReportAchievement("first", 2);
        services.ReportScore(10, "board");
        services.RetrieveFriends("board");
        services.LoadAchievements();
        PlayGameServices.achievementMetadataLoaded(new List<GPGAchievementMetadata>());
        services.LoadAchievements();

        Assert.Contains("PlayGameServices.incrementAchievement(first, 2)", EngineHost.Log);
        Assert.Contains("PlayGameServices.submitScore(board, 10)", EngineHost.Log);
        Assert.Contains("PlayGameServices.loadScoresForLeaderboard(board, AllTime, False, False)", EngineHost.Log);
        Assert.Equal("first", services.GetAchievement("first").achievementId);
        Assert.Null(services.GetAchievement("other"));
    }

    [Fact]
    public void GameCircleStartsWhenNotReadyAndRequestsAchievementsOnceReady()
    {
        var circle = AmazonGameCircleControl.Instance;
        EngineHost.Step();
        circle.LoadAchievements();
        Assert.DoesNotContain("AGSAchievementsClient.RequestAchievements()", EngineHost.Log);
        circle.Authenticate();
        AGSClient.ServiceReady();
        circle.Authenticate();

        Assert.Single(EngineHost.Log, "AGSClient.Init(False, True, False)");
        Assert.Contains("AGSAchievementsClient.RequestAchievements()", EngineHost.Log);
        Assert.Null(circle.GetAchievement("a1"));
        AGSAchievementsClient.RequestAchievementsSucceeded(new List<AGSAchievement> { new AGSAchievement { id = "a1" } });
        Assert.Equal("a1", circle.GetAchievement("a1").id);
        Assert.Null(circle.GetAchievement("other"));
        AGSAchievementsClient.RequestAchievementsFailed("offline");
        Assert.Contains("AmazonGameCircleLog: error on getting achievs: offline", EngineHost.Log);
    }
}
