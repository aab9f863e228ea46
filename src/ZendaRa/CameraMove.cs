using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Sits on the scene's camera. Scene-wide access point, valid only between Awake and
    /// OnDestroy.
    /// </summary>
    public class CameraMove : MonoBehaviour
    {
        public static CameraMove Instance;

        private Camera mainCamera;

        public Camera MainCamera
        {
            get { return mainCamera; }
        }

        /// <summary>
        /// Distance from the camera to the game's plane at z 0.
        /// </summary>
        public float CameraDistance
        {
            get { return -transform.position.z; }
        }

        /// <summary>
        /// Width of the screen in world units on the game's plane.
        /// </summary>
        public float ScreenWidthInWorld
        {
            get
            {
                Vector2 limit = Utility.GetScreenWidthLimit();
                return limit.y - limit.x;
            }
        }

        private void Awake()
        {
            Instance = this;
            mainCamera = GetComponent<Camera>();
        }

        private void OnDestroy()
        {
            Instance = null;
        }
    }
}
