// Stand-in for the Facebook Android plugin and its Prime31 types: no Facebook service is reached; calls are logged, the session is
// plain state that only the native side's callback methods (standing for that side) open or grant, and a graph request is answered
// on the next frame from a small graph that a test fills: the player, their friends and the game's scores.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public enum HTTPVerb { GET, POST }

    public class P31Error
    {
        public string message;

        internal P31Error(string message) { this.message = message; }
    }

    public class Facebook
    {
        static Facebook _instance;

        public string accessToken;

        Dictionary<string, object> _me;
        readonly List<Dictionary<string, object>> _friends = new List<Dictionary<string, object>>();
        internal readonly Dictionary<string, long> _scores = new Dictionary<string, long>();

        public static Facebook instance { get { return _instance ?? (_instance = new Facebook()); } }

        // A picture address may be empty: the graph then gives that user no picture.
        internal void SetPlayer(string id, string name, string pictureUrl) { _me = User(id, name, pictureUrl); }

        internal void AddFriend(string id, string name, string pictureUrl, bool hasGame)
        {
            var friend = User(id, name, pictureUrl);
            if (hasGame) friend["installed"] = true;
            _friends.Add(friend);
        }

        static Dictionary<string, object> User(string id, string name, string pictureUrl)
        {
            var user = new Dictionary<string, object> { { "id", id }, { "name", name } };
            if (pictureUrl != string.Empty) user["picture"] = new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", pictureUrl } } } };
            return user;
        }

        public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler)
        {
            Debug.Log("Facebook.graphRequest(" + path + ", " + verb + ", " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + ")");
            EngineHost.NextFrame(() => Answer(path, verb, parameters, completionHandler));
        }

        // Answers in the decoded JSON form: an object is a Dictionary<string, object>, an array a List<object>, a number a long.
        void Answer(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler)
        {
            object result = null;
            string error = null;
            var fields = parameters.ContainsKey("fields") ? ((string)parameters["fields"]).Split(',') : null;
            if (!FacebookAndroid.isSessionValid() || _me == null) error = "no session is open";
            else if (verb == HTTPVerb.GET && path == "me") result = Only(_me, fields);
            else if (verb == HTTPVerb.GET && path == "me/friends") result = Data(_friends.Select(f => Only(f, fields)));
            else if (verb == HTTPVerb.GET && path == "app/scores")
            {
                // This lists the player and friends in graph order, not sorted by score as
                // Facebook's scores endpoint returns them.
                var scored = new[] { _me }.Concat(_friends).Where(u => _scores.ContainsKey((string)u["id"]));
                result = Data(scored.Select(u => new Dictionary<string, object> { { "user", Only(u, new[] { "id", "name" }) }, { "score", _scores[(string)u["id"]] } }));
            }
            else if (verb == HTTPVerb.POST && path == "me/scores")
            {
                // The score is stored without checking the session's permissions, which Facebook's
                // graph requires for publishing scores.
                _scores[(string)_me["id"]] = long.Parse((string)parameters["score"]);
                result = true;
            }
            else error = "the graph holds no " + verb + " " + path;
            if (completionHandler != null) completionHandler(error, result);
        }

        static Dictionary<string, object> Only(Dictionary<string, object> user, string[] fields)
        {
            return user.Where(p => fields == null || fields.Contains(p.Key)).ToDictionary(p => p.Key, p => p.Value);
        }

        static Dictionary<string, object> Data(IEnumerable<Dictionary<string, object>> items)
        {
            return new Dictionary<string, object> { { "data", items.Cast<object>().ToList() } };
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
