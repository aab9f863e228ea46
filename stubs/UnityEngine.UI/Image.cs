// Stand-in for Unity's UnityEngine.UI.Image: shows a sprite, filled to fillAmount.
namespace UnityEngine.UI
{
    /// <summary>A sprite on the UI, shown filled to <see cref="fillAmount"/> (0..1).</summary>
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        /// <summary>Sizes the element to its sprite's pixels; a placeholder sprite has none, so the size stays.</summary>
        public void SetNativeSize()
        {
        }
    }
}
