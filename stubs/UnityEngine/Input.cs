// Stand-in for UnityEngine's Input, Time and Screen: the host sets the pointer, touches and keys
// between frames; a press or release counts only in the frame it happens in.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        private static bool _down, _up;
        private static Vector3 _lastPosition;
        private static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
        private static Touch[] _touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
        public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return KeysUp.Contains(key); }
        public static int touchCount { get { return _touches.Length; } }
        public static Touch GetTouch(int index) { return _touches[index]; }

        /// <summary>"Mouse X" and "Mouse Y": the pointer's movement since the last frame, a tenth a pixel.</summary>
        public static float GetAxis(string axisName)
        {
            var delta = mousePosition - _lastPosition;
            return (axisName == "Mouse X" ? delta.x : axisName == "Mouse Y" ? delta.y : 0) * 0.1f;
        }

        // The host's side --------------------------------------------------------

        public static void MoveTo(Vector3 position) { mousePosition = position; }
        public static void Press(Vector3 position) { _lastPosition = mousePosition = position; _down = true; }
        public static void Release() { _up = true; }
        public static void PressKey(KeyCode key) { KeysDown.Add(key); KeysUp.Add(key); }
        public static void SetTouches(params Touch[] touches) { _touches = touches; }

        internal static void EndFrame()
        {
            _down = _up = false;
            _lastPosition = mousePosition;
            KeysDown.Clear();
            KeysUp.Clear();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }
}
