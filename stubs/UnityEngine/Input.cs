// Stand-in for Unity's UnityEngine.Input and KeyCode: keys fed by EngineHost.PressKey, left clicks by EngineHost.ClickMouse, no touches.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keyboard keys the game and the host name, with Unity's numbers.</summary>
    public enum KeyCode
    {
        Escape = 27,
        Keypad1 = 257,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    /// <summary>Input of the current frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static Vector2? queuedClick;
        static Vector2? click;

        /// <summary>Called at the start of a frame: the queued presses are down (and held) during this frame only.</summary>
        internal static void NextFrame()
        {
            down = new HashSet<KeyCode>(queued);
            queued.Clear();
            click = queuedClick;
            queuedClick = null;
        }

        internal static void Clear()
        {
            queued.Clear();
            down.Clear();
            queuedClick = click = null;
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

        /// <summary>Where this frame's click is (screen pixels, y up), else the origin.</summary>
        public static Vector3 mousePosition => click.HasValue ? new Vector3(click.Value.x, click.Value.y, 0f) : Vector3.zero;
        public static bool GetMouseButton(int button) => false;

        /// <summary>A click goes down and up within its frame.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && click.HasValue;
        public static bool GetMouseButtonUp(int button) => button == 0 && click.HasValue;
        public static int touchCount => 0;
    }
}
