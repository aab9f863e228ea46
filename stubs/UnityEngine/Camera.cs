// Stand-in for Unity's UnityEngine.Camera and UnityEngine.Screen: the main camera and screen/world point mapping.
namespace UnityEngine
{
    /// <summary>The screen the game draws to: a landscape 1920x1080.</summary>
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>A camera looking down its forward axis; maps points between world and screen pixels as an
    /// orthographic camera does (the only kind the game uses).</summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.LiveObjects())
                    if (go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        float aspect => (float)pixelWidth / pixelHeight;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            float h = orthographicSize;
            return new Vector3((local.x / (h * aspect) + 1f) * pixelWidth / 2f, (local.y / h + 1f) * pixelHeight / 2f, local.z);
        }

        /// <summary>The world point at the screen pixel, <c>position.z</c> units in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = orthographicSize;
            var local = new Vector3((position.x / pixelWidth * 2f - 1f) * h * aspect, (position.y / pixelHeight * 2f - 1f) * h, position.z);
            return transform.TransformPoint(local);
        }
    }
}
