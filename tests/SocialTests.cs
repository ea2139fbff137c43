/*
 * Drives the social-service wrappers through the SDK classes: FacebookConnectionManager with a
 * filled Prime31 graph and the static FacebookManager callbacks, GooglePlayServicesControl with
 * PlayGameServices events, and AmazonGameCircleControl with AGSClient and AGSAchievementsClient
 * events. Each test fakes the SDK's replies by calling those static callbacks itself. It then
 * steps frames so the wrappers can act and checks both their state and the lines logged to
 * EngineHost.Log. Callbacks fired before a wrapper is created, as in the held-session test, stand
 * for a state the SDK already has at start.
 */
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

    /// <summary>
    /// Adds the manager to a new object and steps one frame so its start-up runs; the first test
    /// expects FacebookAndroid.init(False) in the log by then.
    /// </summary>
    static FacebookConnectionManager Facebook()
    {
        var facebook = new GameObject("Facebook").AddComponent<FacebookConnectionManager>();
        EngineHost.Step();
        return facebook;
    }

    // The player Ann, three friends of whom Bob and Cid have the game, and the scores of those who play.
    static void FillGraph()
    {
        // Ids are the keys: "1" is Ann, the player. Bob and Cid have empty photo URLs. Dee lacks
        // the game and gets no score, and the tests expect her never to appear in FriendsWithGame.
        var graph = Prime31.Facebook.instance;
        graph.SetPlayer("1", "Ann", "https://graph.example/ann.jpg");
        graph.AddFriend("2", "Bob", string.Empty, true);
        graph.AddFriend("3", "Cid", string.Empty, true);
        graph.AddFriend("4", "Dee", "https://graph.example/dee.jpg", false);
        // Scores of 300, 150 and 100 sort as Bob, Ann, Cid, which puts the player in the middle so
        // the friend above and the friend below can both be tested.
        graph._scores["1"] = 150;
        graph._scores["2"] = 300;
        graph._scores["3"] = 100;
    }

    [Fact]
    public void WithoutASessionThePlayerIsAloneAndALoginFailureShowsItsPopup()
    {
        var facebook = Facebook();

        Assert.Contains("FacebookAndroid.init(False)", EngineHost.Log);
        // Without a session the list holds only the player, and a submitted score is kept locally
        // with no graph request.
        Assert.False(facebook.IsFacebookAvaliable());
        Assert.True(facebook.FriendsWithGame.Single().IsPlayer);
        facebook.SubmitScore(50);
        Assert.Equal(50, facebook.PlayerInfo.Score);
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Facebook.graphRequest"));

        // Fires the login-failed callback by hand; the popup is expected to be open with the
        // localized LoginFailedTitle.
        FacebookManager.loginFailed("denied");
        Assert.True(PopupController.Instance().gameObject.activeSelf);
        Assert.Equal(LocaleManager.GetString("LoginFailedTitle"), PopupController.Instance()._titleTextLabel.text);
    }

    [Fact]
    public void ASessionAsksForPermissionsThenGetsThePlayerFriendsAndScoresFromTheGraph()
    {
        FillGraph();
        var facebook = Facebook();
        int ran = 0, retrieved = 0, errors = 0;
        // The action is queued before the session opens and must have run exactly once by the end
        // of the login.
        facebook.AddActionToQueue(() => ran++);
        facebook.FriendsRetrieved += () => retrieved++;
        facebook.FriendsRetrivedError += () => errors++;

        // Opening a session first logs a request for publish permissions; the player, friends and
        // scores must be in place within three frames after reauthorizationSucceeded.
        FacebookManager.sessionOpened("token");
        Assert.Contains("FacebookAndroid.reauthorizeWithPublishPermissions(publish_actions, publish_stream, Friends)", EngineHost.Log);
        FacebookManager.reauthorizationSucceeded();
        EngineHost.Step(3);

        Assert.True(facebook.IsFacebookAvaliable());
        // Friends with the game come sorted by score, highest first, so the player Ann (150) sits
        // at index 1.
        Assert.Equal(new[] { "Bob 300", "Ann 150", "Cid 100" }, facebook.FriendsWithGame.Select(f => f.Name + " " + f.Score));
        Assert.True(facebook.FriendsWithGame[1].IsPlayer);
        Assert.Equal("https://graph.example/ann.jpg", facebook.PlayerInfo.PhotoURL);
        // An empty photo URL from the graph stays empty.
        Assert.Equal(string.Empty, facebook.FriendsWithGame[0].PhotoURL);
        Assert.Equal(1, retrieved);
        Assert.Equal(1, ran);

        // One frame without network should drop availability and leave only the player in the
        // list.
        Application.internetReachability = NetworkReachability.NotReachable;
        EngineHost.Step();
        Assert.False(facebook.IsFacebookAvaliable());
        Assert.True(facebook.FriendsWithGame.Single().IsPlayer);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        EngineHost.Step();
        // A logout after the network returns must, within two frames, fire the error event, leave
        // retrieved at 1 and make Facebook unavailable.
        FacebookAndroid.logout();
        EngineHost.Step(2);
        Assert.True(errors > 0);
        Assert.False(facebook.IsFacebookAvaliable());
        Assert.Equal(1, retrieved);
    }

    [Fact]
    public void ASessionHeldAtStartPostsScoresToTheGraphAndWalksFriendsByScore()
    {
        FillGraph();
        // Permissions and the session are set before the manager exists, so the manager finds a
        // session already held when it starts.
        FacebookAndroid.reauthorizeWithPublishPermissions(new[] { "publish_actions", "publish_stream" }, FacebookSessionDefaultAudience.Friends);
        FacebookManager.sessionOpened("token");
        FacebookManager.reauthorizationSucceeded();
        var facebook = Facebook();
        EngineHost.Step(2);
        Assert.True(facebook.IsFacebookAvaliable());

        // Submitting 200, above Ann's 150, posts me/scores and updates her graph score; with Bob
        // at 300 and Cid at 100 the order stays Bob, Ann, Cid.
        facebook.SubmitScore(200);
        facebook.PostMessage("Beat me");
        EngineHost.Step();

        Assert.Contains("Facebook.graphRequest(me/scores, POST, score=200)", EngineHost.Log);
        Assert.Equal(200, Prime31.Facebook.instance._scores["1"]);
        Assert.Equal(new[] { "Bob", "Ann", "Cid" }, facebook.FriendsWithGame.Select(f => f.Name));
        // At 200, the next friend above is Bob with 300 and the one below is Cid with 100.
        Assert.Equal("Bob", facebook.GetNextFriendToBeat(200).Name);
        Assert.Equal("Cid", facebook.GetPreviousFriendAtScore(200).Name);
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error"));
        // PostMessage must log a stream.publish dialog that carries a fixed name and the given
        // message.
        Assert.Contains("FacebookAndroid.showDialog(stream.publish, name=Kill All Zombies!, message=Beat me)", EngineHost.Log);
    }

    [Fact]
    public void PlayGameServicesCallsGoThroughOnlyWhenSignedInAndMetadataIsFetchedOnce()
    {
        var services = GooglePlayServicesControl.Instance;
        // Before sign-in none of these calls may reach PlayGameServices; only authenticate lines
        // are allowed in the log.
        services.ReportAchievement("first", 1);
        services.ReportScore(10, "board");
        services.RetrieveFriends("board");
        services.LoadAchievements();
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("PlayGameServices.") && !l.StartsWith("PlayGameServices.authenticate"));
        services.Authenticate();
        PlayGameServices.authenticationSucceeded();
        // A second Authenticate after success must not authenticate again, so exactly one
        // authenticate line is logged.
        services.Authenticate();
        Assert.Single(EngineHost.Log, "PlayGameServices.authenticate()");

        // Once the metadata lists "first", ReportAchievement("first", 2) is expected to log
        // incrementAchievement(first, 2).
        PlayGameServices.achievementMetadataLoaded(new List<GPGAchievementMetadata> { new GPGAchievementMetadata { achievementId = "first" } });
        services.ReportAchievement("first", 2);
        services.ReportScore(10, "board");
        services.RetrieveFriends("board");
        services.LoadAchievements();
        // A later, empty metadata reply must not wipe what is stored: GetAchievement("first")
        // still finds the entry, while an unknown id gives null.
        PlayGameServices.achievementMetadataLoaded(new List<GPGAchievementMetadata>());
        services.LoadAchievements();

        Assert.Contains("PlayGameServices.incrementAchievement(first, 2)", EngineHost.Log);
        Assert.Contains("PlayGameServices.submitScore(board, 10)", EngineHost.Log);
        // RetrieveFriends is expected to load the board's all-time scores.
        Assert.Contains("PlayGameServices.loadScoresForLeaderboard(board, AllTime, False, False)", EngineHost.Log);
        Assert.Equal("first", services.GetAchievement("first").achievementId);
        Assert.Null(services.GetAchievement("other"));
    }

    [Fact]
    public void GameCircleStartsWhenNotReadyAndRequestsAchievementsOnceReady()
    {
        var circle = AmazonGameCircleControl.Instance;
        // Before the service is ready, LoadAchievements requests nothing. Calling Authenticate
        // twice with ServiceReady in between logs Init only once, and the achievement request
        // appears once the service is ready.
        EngineHost.Step();
        circle.LoadAchievements();
        Assert.DoesNotContain("AGSAchievementsClient.RequestAchievements()", EngineHost.Log);
        circle.Authenticate();
        AGSClient.ServiceReady();
        circle.Authenticate();

        Assert.Single(EngineHost.Log, "AGSClient.Init(False, True, False)");
        Assert.Contains("AGSAchievementsClient.RequestAchievements()", EngineHost.Log);
        Assert.Null(circle.GetAchievement("a1"));
        // Achievements from a successful reply are looked up by id, giving null for an unknown id;
        // a failed reply only logs its message.
        AGSAchievementsClient.RequestAchievementsSucceeded(new List<AGSAchievement> { new AGSAchievement { id = "a1" } });
        Assert.Equal("a1", circle.GetAchievement("a1").id);
        Assert.Null(circle.GetAchievement("other"));
        AGSAchievementsClient.RequestAchievementsFailed("offline");
        Assert.Contains("AmazonGameCircleLog: error on getting achievs: offline", EngineHost.Log);
    }
}
