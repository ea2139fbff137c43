// Stand-in for the Play Game Services plugin: no game service is reached; calls are logged, and the player is signed in and the
// achievement metadata known only when the callback methods standing for the native side say so.
using System.Collections.Generic;
using UnityEngine;

public enum GPGLeaderboardTimeScope { AllTime }

public class GPGAchievementMetadata
{
    public string achievementId;
}

public static class PlayGameServices
{
    static bool _signedIn;
    static List<GPGAchievementMetadata> _metadata;

    public static bool isSignedIn() { return _signedIn; }

    public static void authenticate() { Debug.Log("PlayGameServices.authenticate()"); }

    public static void incrementAchievement(string achievementId, int numSteps) { Debug.Log("PlayGameServices.incrementAchievement(" + achievementId + ", " + numSteps + ")"); }

    public static void submitScore(string leaderboardId, long score) { Debug.Log("PlayGameServices.submitScore(" + leaderboardId + ", " + score + ")"); }

    public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
    {
        Debug.Log("PlayGameServices.loadScoresForLeaderboard(" + leaderboardId + ", " + timeScope + ", " + isSocial + ", " + personalWindow + ")");
    }

    public static List<GPGAchievementMetadata> getAllAchievementMetadata()
    {
        Debug.Log("PlayGameServices.getAllAchievementMetadata()");
        return new List<GPGAchievementMetadata>(_metadata ?? new List<GPGAchievementMetadata>());
    }

    public static void authenticationSucceeded() { _signedIn = true; }

    public static void achievementMetadataLoaded(List<GPGAchievementMetadata> metadata) { _metadata = metadata; }
}
