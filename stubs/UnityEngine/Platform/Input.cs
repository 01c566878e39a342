// Stand-in for UnityEngine.Input (engine stand-in, not Unity): keys and mouse buttons pressed by the host, one frame at a time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        public TouchPhase phase { get; set; }

        public int tapCount { get; set; }
    }

    public static class Input
    {
        static readonly object gate = new object();
        static HashSet<KeyCode> queued = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // The host's `key` command: the key goes down on the next frame and up on the one after.
        public static void PressKey(KeyCode key)
        {
            lock (gate) queued.Add(key);
        }

        public static void PressMouseButton(int button) { PressKey(KeyCode.Mouse0 + button); }

        public static void SetAxis(string axisName, float value)
        {
            lock (gate) axes[axisName] = value;
        }

        // Called by the loop once a frame before Update.
        internal static void BeginFrame()
        {
            lock (gate)
            {
                up = down;
                down = queued;
                queued = new HashSet<KeyCode>();
            }
        }

        public static bool GetKeyDown(KeyCode key) { lock (gate) return down.Contains(key); }

        public static bool GetKey(KeyCode key) { lock (gate) return down.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { lock (gate) return up.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static float GetAxis(string axisName)
        {
            lock (gate) return axes.TryGetValue(axisName, out float v) ? v : 0f;
        }

        public static Vector3 mousePosition { get; set; }

        public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.LandscapeLeft;

        // No touch screen: the device is driven by keys and the pointer.
        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
    }
}
