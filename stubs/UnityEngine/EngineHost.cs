// The stand-in's own host class (not a Unity name): the world's objects, Unity's message calls, the frame loop and the reset between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public double WaitUntil;
            public WWW Download;
        }

        internal static readonly List<GameObject> Roots = new List<GameObject>();
        static readonly List<GameObject> _assets = new List<GameObject>();
        static readonly List<Routine> _routines = new List<Routine>();
        static readonly List<Action> _answers = new List<Action>();
        static HashSet<Tuple<BoxCollider, BoxCollider>> _contacts = new HashSet<Tuple<BoxCollider, BoxCollider>>();
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

        public static readonly List<string> Log = new List<string>();
        public static int Frame { get; private set; }
        public static bool QuitRequested { get; internal set; }

        // Makes an object an asset, such as a prefab: it leaves the scene and takes no part in the frame loop.
        public static GameObject Prefab(GameObject go)
        {
            go._asset = true;
            Roots.Remove(go);
            _assets.Add(go);
            return go;
        }

        public static void AddResource(string path, Object asset)
        {
            if (asset is GameObject) Prefab((GameObject)asset);
            Resources._table[path] = asset;
        }

        // Drops every object without messages, as when the player stops, and puts each stand-in back as it starts.
        public static void Reset()
        {
            foreach (var go in Roots.ToArray()) Forget(go);
            foreach (var go in _assets) Forget(go);
            Roots.Clear();
            _assets.Clear();
            _routines.Clear();
            _answers.Clear();
            _contacts.Clear();
            Log.Clear();
            Frame = 0;
            QuitRequested = false;
            Time._time = Time._realtime = 0;
            Time.timeScale = 1f;
            // The screen is always 640 by 960 after a reset, where Unity reports the real display
            // or window size.
            Screen.width = 640;
            Screen.height = 960;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Resources._table.Clear();
            PlayerPrefs._ints.Clear();
            ClearInput();
            // Seed 0 on every reset makes runs repeat, where Unity gives its generator a different
            // seed at each start.
            Random.seed = 0;
            foreach (var type in typeof(EngineHost).Assembly.GetTypes())
            {
                if (type.Namespace == "UnityEngine") continue;
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }

        static void Forget(GameObject root)
        {
            foreach (var go in root.Tree())
            {
                go._destroyed = true;
                foreach (var c in go._components) c._destroyed = true;
            }
        }

        public static void Step(int frames = 1)
        {
            for (int f = 0; f < frames && !QuitRequested; f++)
            {
                Frame++;
                // Each frame advances by the fixed FrameSeconds, scaled by timeScale for game time
                // only, whereas Unity measures the real time that has passed.
                Time._time += Time.FrameSeconds * Time.timeScale;
                Time._realtime += Time.FrameSeconds;
                var behaviours = new List<MonoBehaviour>();
                foreach (var c in SceneComponents())
                {
                    if (c is MonoBehaviour && ((MonoBehaviour)c)._enabled) behaviours.Add((MonoBehaviour)c);
                }
                foreach (var b in behaviours)
                {
                    if (!b._started && Live(b)) { b._started = true; Send(b, "Start"); }
                }
                var answers = _answers.ToArray();
                _answers.Clear();
                foreach (var answer in answers)
                {
                    try { answer(); }
                    catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " (in a service's answer)"); }
                }
                Call(behaviours, "Update");
                StepRoutines();
                Call(behaviours, "LateUpdate");
                // OnGUI is sent once per frame here, while Unity may call it several times a
                // frame, once for layout and once for each event.
                Call(behaviours, "OnGUI");
                if (Time.timeScale > 0f) StepTriggers();
                ClearInput();
            }
        }

        // The host's touches, keys and clicks last one frame.
        static void ClearInput()
        {
            Input._touches.Clear();
            Input._keysDown.Clear();
            GUILayout._clicked = null;
        }

        static bool Live(MonoBehaviour b) { return b && b._enabled && b.gameObject.activeInHierarchy; }

        static void Call(List<MonoBehaviour> behaviours, string message)
        {
            foreach (var b in behaviours)
            {
                if (Live(b) && b._started) Send(b, message);
            }
        }

        // Every component on an active object of the scene, in hierarchy order.
        internal static List<Component> SceneComponents()
        {
            var list = new List<Component>();
            foreach (var root in Roots.ToArray())
            {
                foreach (var go in root.Tree())
                {
                    if (go.activeInHierarchy) list.AddRange(go._components);
                }
            }
            return list;
        }

        internal static List<bool> ActiveStates(GameObject go)
        {
            return go.Tree().ConvertAll(g => g.activeInHierarchy);
        }

        // Sends Awake and OnEnable to what has become active, OnDisable to what has stopped being active.
        internal static void Refresh(GameObject go, List<bool> was)
        {
            var tree = go.Tree();
            for (int i = 0; i < tree.Count && i < was.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now == was[i]) continue;
                foreach (var c in tree[i]._components.ToArray())
                {
                    if (now) Wake(c);
                    else if (c is Behaviour && ((Behaviour)c)._enabled) Send(c, "OnDisable");
                }
            }
        }

        internal static void Wake(Component c)
        {
            if (!c._awake) { c._awake = true; Send(c, "Awake"); }
            if (c is Behaviour && ((Behaviour)c)._enabled) Send(c, "OnEnable");
        }

        // Calls a Unity message by name at any access level; an exception is logged and the caller goes on, as in Unity.
        internal static bool Send(Component c, string message, object argument = null)
        {
            if (!(c is MonoBehaviour) || string.IsNullOrEmpty(message)) return false;
            var method = FindMethod(c.GetType(), message);
            if (method == null) return false;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (in " + c.GetType().Name + "." + message + ")");
            }
            return true;
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            var key = type.FullName + "." + name;
            MethodInfo found;
            if (_methods.TryGetValue(key, out found)) return found;
            for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
                }
            }
            _methods[key] = found;
            return found;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { Owner = owner, Body = body };
            if (Advance(routine)) _routines.Add(routine);
        }

        // A service stand-in's answer to a call: it comes on the next frame, before Update, not inside the call.
        internal static void NextFrame(Action answer) { _answers.Add(answer); }

        static void StepRoutines()
        {
            foreach (var r in _routines.ToArray())
            {
                if (!r.Owner || !r.Owner.gameObject.activeInHierarchy) { _routines.Remove(r); continue; }
                if (Time._time + 1e-9 < r.WaitUntil || (r.Download != null && !r.Download.isDone)) continue;
                if (!Advance(r)) _routines.Remove(r);
            }
        }

        static bool Advance(Routine r)
        {
            try
            {
                if (!r.Body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " (in a coroutine of " + r.Owner.GetType().Name + ")");
                return false;
            }
            // Only WaitForSeconds and WWW make a routine wait. Any other yielded value, such as a
            // nested coroutine, resumes it on the next frame, whereas Unity waits for a yielded
            // Coroutine to finish.
            var wait = r.Body.Current as WaitForSeconds;
            r.WaitUntil = wait == null ? 0 : Time._time + wait._seconds;
            r.Download = r.Body.Current as WWW;
            return true;
        }

        // Enabled box colliders on active objects, compared as world boxes: a pair that begins to overlap gets OnTriggerEnter on both
        // sides, a pair that stops while both stay active gets OnTriggerExit, a pair with a side gone is forgotten.
        static void StepTriggers()
        {
            // Triggers are checked once per frame, with no isTrigger or Rigidbody condition and
            // with boxes that are never rotated. In Unity, trigger messages need a trigger
            // collider and a Rigidbody on one side, and they follow the physics step.
            var colliders = new List<BoxCollider>();
            foreach (var c in SceneComponents())
            {
                if (c is BoxCollider && ((BoxCollider)c)._enabled) colliders.Add((BoxCollider)c);
            }
            var now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
            var entered = new List<Tuple<BoxCollider, BoxCollider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (!Overlap(colliders[i], colliders[j])) continue;
                    var pair = colliders[i]._id < colliders[j]._id ? Tuple.Create(colliders[i], colliders[j]) : Tuple.Create(colliders[j], colliders[i]);
                    now.Add(pair);
                    if (!_contacts.Contains(pair)) entered.Add(pair);
                }
            }
            var exited = new List<Tuple<BoxCollider, BoxCollider>>();
            foreach (var pair in _contacts)
            {
                if (!now.Contains(pair) && colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2)) exited.Add(pair);
            }
            _contacts = now;
            foreach (var pair in entered) SendPair(pair, "OnTriggerEnter");
            foreach (var pair in exited) SendPair(pair, "OnTriggerExit");
        }

        static void SendPair(Tuple<BoxCollider, BoxCollider> pair, string message)
        {
            foreach (var c in pair.Item1.gameObject._components.ToArray()) Send(c, message, pair.Item2);
            foreach (var c in pair.Item2.gameObject._components.ToArray()) Send(c, message, pair.Item1);
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 aScale = a.transform.lossyScale, bScale = b.transform.lossyScale;
            var d = (a.transform.position + Vector3.Scale(a.center, aScale)) - (b.transform.position + Vector3.Scale(b.center, bScale));
            var ea = Vector3.Scale(a.size, aScale);
            var eb = Vector3.Scale(b.size, bScale);
            return Math.Abs(d.x) * 2 <= Math.Abs(ea.x) + Math.Abs(eb.x)
                && Math.Abs(d.y) * 2 <= Math.Abs(ea.y) + Math.Abs(eb.y)
                && Math.Abs(d.z) * 2 <= Math.Abs(ea.z) + Math.Abs(eb.z);
        }
    }
}
