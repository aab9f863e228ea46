// Stand-in for Unity's UnityEngine.RectTransform: the Transform of a UI object, with a size around a pivot.
namespace UnityEngine
{
    /// <summary>A Transform with a rectangle: <see cref="m_SizeDelta"/> around <see cref="m_Pivot"/>.</summary>
    public class RectTransform : Transform
    {
        [SerializeField] internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField] internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        /// <summary>The rectangle in local space.</summary>
        public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);
    }
}
