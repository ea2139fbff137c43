// Stand-in for the Amazon GameCircle plugin: no game service is reached; calls are logged, and the service is ready and the
// achievements known only when the callback methods standing for the native side say so.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AGSAchievement
{
    public string id;
}

public static class AGSClient
{
    static bool _ready;

    public static event Action ServiceReadyEvent;

    public static bool IsServiceReady() { return _ready; }

    public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync)
    {
        Debug.Log("AGSClient.Init(" + supportsLeaderboards + ", " + supportsAchievements + ", " + supportsWhispersync + ")");
    }

    public static void ServiceReady()
    {
        _ready = true;
        if (ServiceReadyEvent != null) ServiceReadyEvent();
    }
}

public static class AGSAchievementsClient
{
    public static event Action<List<AGSAchievement>> RequestAchievementsSucceededEvent;
    public static event Action<string> RequestAchievementsFailedEvent;

    public static void Initialize() { Debug.Log("AGSAchievementsClient.Initialize()"); }

    public static void RequestAchievements() { Debug.Log("AGSAchievementsClient.RequestAchievements()"); }

    public static void RequestAchievementsSucceeded(List<AGSAchievement> achievements)
    {
        if (RequestAchievementsSucceededEvent != null) RequestAchievementsSucceededEvent(achievements);
    }

    public static void RequestAchievementsFailed(string error) { if (RequestAchievementsFailedEvent != null) RequestAchievementsFailedEvent(error); }
}
