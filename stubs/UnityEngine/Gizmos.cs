// Stand-in for Unity's UnityEngine.Gizmos: editor drawing; keeps the colour and matrix and records each shape in world space.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Editor-only debug drawing. Shapes are placed by the matrix and kept for the gizmo pass (EngineHost.DrawGizmos).</summary>
    public static class Gizmos
    {
        internal static readonly List<(Color color, Vector3 from, Vector3 to)> lines = new List<(Color, Vector3, Vector3)>();
        internal static readonly List<(Color color, Vector3 center, float radius)> spheres = new List<(Color, Vector3, float)>();

        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            lines.Add((color, matrix.MultiplyPoint3x4(from), matrix.MultiplyPoint3x4(to)));
        }

        /// <summary>The radius is carried along the matrix's x axis.</summary>
        public static void DrawSphere(Vector3 center, float radius)
        {
            Vector3 c = matrix.MultiplyPoint3x4(center);
            spheres.Add((color, c, (matrix.MultiplyPoint3x4(center + new Vector3(radius, 0f, 0f)) - c).magnitude));
        }
    }
}
