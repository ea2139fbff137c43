// Stand-in for Unity's input: the touches and key presses the host sets for the next frame, and GUILayout buttons it clicks.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public enum KeyCode { Escape, Home }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly List<Touch> _touches = new List<Touch>();
        internal static readonly List<KeyCode> _keysDown = new List<KeyCode>();

        public static bool multiTouchEnabled = true;

        public static int touchCount { get { return _touches.Count; } }

        public static Touch GetTouch(int index) { return _touches[index]; }

        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }
    }

    public class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        internal static string _clicked;

        /// <summary>
        /// Draws nothing and ignores options; true whenever text equals _clicked, while Unity draws
        /// the button and is true only when clicked.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options) { return text == _clicked; }

        public static void Label(string text, params GUILayoutOption[] options) { }

        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }

        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }
}
