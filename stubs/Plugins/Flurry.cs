// Stand-in for the Flurry Android plugin: no analytics service is reached; each event is logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
    public static void logEvent(string eventName, bool isTimed) { Debug.Log("FlurryAndroid.logEvent(" + eventName + ", " + isTimed + ")"); }

    public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        Debug.Log("FlurryAndroid.logEvent(" + eventName + ", {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}, " + isTimed + ")");
    }
}
