using UnityEngine;

namespace ZendaRa
{
    public class Utility
    {
        /// <summary>
        /// World x of the screen's left edge (x) and right edge (y) on the game's plane.
        /// </summary>
        public static Vector2 GetScreenWidthLimit()
        {
            Camera camera = CameraMove.Instance.MainCamera;
            float distance = CameraMove.Instance.CameraDistance;
            float left = camera.ScreenToWorldPoint(new Vector3(0, 0, distance)).x;
            float right = camera.ScreenToWorldPoint(new Vector3(Screen.width, 0, distance)).x;
            return new Vector2(left, right);
        }
    }
}
