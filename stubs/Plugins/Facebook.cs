// Stand-in for the Facebook Android plugin and its Prime31 types: no Facebook service is reached; calls are logged, the session is
// plain state that only the native side's callback methods (standing for that side) open or grant, and a graph request answers
// with its failure.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public enum HTTPVerb { POST }

    public class P31Error
    {
        public string message;

        internal P31Error(string message) { this.message = message; }
    }

    public class Facebook
    {
        static Facebook _instance;

        public string accessToken;

        public static Facebook instance { get { return _instance ?? (_instance = new Facebook()); } }

        public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler)
        {
            Debug.Log("Facebook.graphRequest(" + path + ", " + verb + ", " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + ")");
            if (completionHandler != null) completionHandler("the graph service cannot be reached", null);
        }
    }
}

public enum FacebookSessionDefaultAudience { Friends }

public static class FacebookAndroid
{
    static bool _sessionValid;
    static string _accessToken;
    static List<object> _permissions;
    static string[] _asked;

    public static void init(bool printDebugOutput) { Debug.Log("FacebookAndroid.init(" + printDebugOutput + ")"); }

    public static bool isSessionValid() { return _sessionValid; }

    public static string getAccessToken() { return _accessToken; }

    public static List<object> getSessionPermissions() { return new List<object>(_permissions ?? new List<object>()); }

    public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
    {
        Debug.Log("FacebookAndroid.reauthorizeWithPublishPermissions(" + string.Join(", ", permissions) + ", " + defaultAudience + ")");
        _asked = permissions;
    }

    public static void logout()
    {
        Debug.Log("FacebookAndroid.logout()");
        _sessionValid = false;
        _accessToken = null;
        _permissions = null;
    }

    public static void showDialog(string dialogType, Dictionary<string, string> options)
    {
        Debug.Log("FacebookAndroid.showDialog(" + dialogType + ", " + string.Join(", ", options.Select(p => p.Key + "=" + p.Value)) + ")");
    }

    internal static void Open(string accessToken)
    {
        _sessionValid = true;
        _accessToken = accessToken;
    }

    internal static void Grant()
    {
        if (_permissions == null) _permissions = new List<object>();
        if (_asked != null) _permissions.AddRange(_asked);
    }
}

public static class FacebookManager
{
    public static event Action sessionOpenedEvent;
    public static event Action<Prime31.P31Error> loginFailedEvent;
    public static event Action reauthorizationSucceededEvent;
    public static event Action<Prime31.P31Error> reauthorizationFailedEvent;
    public static event Action<object> graphRequestCompletedEvent;
    public static event Action<Prime31.P31Error> graphRequestFailedEvent;

    public static void sessionOpened(string accessToken)
    {
        FacebookAndroid.Open(accessToken);
        if (sessionOpenedEvent != null) sessionOpenedEvent();
    }

    public static void loginFailed(string error) { if (loginFailedEvent != null) loginFailedEvent(new Prime31.P31Error(error)); }

    public static void reauthorizationSucceeded()
    {
        FacebookAndroid.Grant();
        if (reauthorizationSucceededEvent != null) reauthorizationSucceededEvent();
    }

    public static void reauthorizationFailed(string error) { if (reauthorizationFailedEvent != null) reauthorizationFailedEvent(new Prime31.P31Error(error)); }

    public static void graphRequestCompleted(object result) { if (graphRequestCompletedEvent != null) graphRequestCompletedEvent(result); }

    public static void graphRequestFailed(string error) { if (graphRequestFailedEvent != null) graphRequestFailedEvent(new Prime31.P31Error(error)); }
}
