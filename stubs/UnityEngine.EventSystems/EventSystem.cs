// Stand-in for Unity's UnityEngine.EventSystems.EventSystem and RaycastResult: finds the UI graphics under a pointer.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>A UI object under the pointer.</summary>
    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    /// <summary>The scene's UI input hub; the last one enabled is <see cref="current"/>.</summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable()
        {
            current = this;
        }

        void OnDisable()
        {
            if (current == this) current = null;
        }

        /// <summary>
        /// Adds each active, enabled raycast-target graphic under a Canvas whose rect contains the
        /// pointer's screen position.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (Graphic graphic in FindObjectsOfType<Graphic>())
            {
                if (!graphic.enabled || !graphic.raycastTarget || graphic.rectTransform == null) continue;
                if (graphic.GetComponentInParent<Canvas>() == null) continue;
                if (RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, eventData.position, null))
                    raycastResults.Add(new RaycastResult { gameObject = graphic.gameObject });
            }
        }
    }
}
