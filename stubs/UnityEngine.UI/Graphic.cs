// Stand-in for Unity's UnityEngine.UI.Graphic: a UI element with a colour that pointer raycasts can hit.
namespace UnityEngine.UI
{
    /// <summary>Base of the drawn UI elements (Image, Text).</summary>
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        /// <summary>Whether EventSystem raycasts hit this element.</summary>
        public bool raycastTarget = true;

        /// <summary>The object's RectTransform (null on an object that has a plain Transform).</summary>
        public RectTransform rectTransform => transform as RectTransform;
    }
}
