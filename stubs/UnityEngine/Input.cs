// Stand-in for Unity's UnityEngine.Input and KeyCode: keys fed by EngineHost.PressKey, no touches, no mouse buttons.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keyboard keys the game and the host name, with Unity's numbers.</summary>
    public enum KeyCode
    {
        Escape = 27,
        Keypad1 = 257, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    /// <summary>Input of the current frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>Called at the start of a frame: the queued presses are down (and held) during this frame only.</summary>
        internal static void NextFrame()
        {
            down = new HashSet<KeyCode>(queued);
            queued.Clear();
        }

        internal static void Clear()
        {
            queued.Clear();
            down.Clear();
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>"Horizontal" and "Vertical" from the arrow keys: -1, 0 or 1.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal") return Held(KeyCode.RightArrow) - Held(KeyCode.LeftArrow);
            if (axisName == "Vertical") return Held(KeyCode.UpArrow) - Held(KeyCode.DownArrow);
            return 0f;
        }

        static float Held(KeyCode key) => down.Contains(key) ? 1f : 0f;

        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static int touchCount => 0;
    }
}
