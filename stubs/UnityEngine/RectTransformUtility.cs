// Stand-in for Unity's UnityEngine.RectTransformUtility: screen-point tests against a UI rectangle.
namespace UnityEngine
{
    /// <summary>Helpers for UI rectangles. The canvases here overlay the screen, so a UI object's world units are screen pixels.</summary>
    public static class RectTransformUtility
    {
        /// <summary>Whether the screen point lies inside the rectangle as its transform places, turns and scales it.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Rect r = rect.rect;
            Vector3[] corners =
            {
                rect.TransformPoint(new Vector3(r.xMin, r.yMin, 0f)),
                rect.TransformPoint(new Vector3(r.xMax, r.yMin, 0f)),
                rect.TransformPoint(new Vector3(r.xMax, r.yMax, 0f)),
                rect.TransformPoint(new Vector3(r.xMin, r.yMax, 0f)),
            };
            // Inside when the point is on the same side of all four edges.
            bool anyLeft = false, anyRight = false;
            for (int i = 0; i < 4; i++)
            {
                Vector3 a = corners[i], b = corners[(i + 1) % 4];
                float cross = (b.x - a.x) * (screenPoint.y - a.y) - (b.y - a.y) * (screenPoint.x - a.x);
                if (cross > 0f) anyLeft = true;
                if (cross < 0f) anyRight = true;
            }
            return !(anyLeft && anyRight);
        }
    }
}
