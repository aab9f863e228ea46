// Stand-in for Unity's UnityEngine.GUI, GUIStyle and GUIStyleState: immediate-mode buttons answered from the mouse.
namespace UnityEngine
{
    /// <summary>Immediate-mode GUI, called from OnGUI.</summary>
    public static class GUI
    {
        /// <summary>True in the frame the left mouse button is released inside the rect (GUI space: y down from the top).</summary>
        public static bool Button(Rect position, string text)
        {
            if (!Input.GetMouseButtonUp(0)) return false;
            Vector3 mouse = Input.mousePosition;
            return position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
        }
    }

    /// <summary>How GUI text is drawn.</summary>
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    /// <summary>The look of a GUIStyle in one state.</summary>
    public class GUIStyleState
    {
        public Color textColor;
    }
}
