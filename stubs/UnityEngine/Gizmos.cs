// Stand-in for Unity's UnityEngine.Gizmos: editor drawing; keeps the colour and matrix, draws nothing.
namespace UnityEngine
{
    /// <summary>Editor-only debug drawing. The colour and matrix are kept; shapes go nowhere.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
