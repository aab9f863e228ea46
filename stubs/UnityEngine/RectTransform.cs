// Stand-in for Unity's UnityEngine.RectTransform: the Transform of a UI object, with a size around a pivot.
namespace UnityEngine
{
    /// <summary>A Transform with a rectangle: <see cref="sizeDelta"/> around <see cref="pivot"/>.</summary>
    public class RectTransform : Transform
    {
        [SerializeField] internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField] internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        protected RectTransform() { }

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }

        /// <summary>The rectangle in local space.</summary>
        public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);
    }
}
