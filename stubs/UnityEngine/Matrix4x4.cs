// Stand-in for Unity's UnityEngine.Matrix4x4: transform matrices (TRS, products, points).
using System;

namespace UnityEngine
{
    /// <summary>A 4x4 matrix, row-major m[row, column] as Unity names its elements mRC.</summary>
    [Serializable]
    public struct Matrix4x4
    {
        readonly float[] m;

        Matrix4x4(float[] values) { m = values; }

        float[] M => m ?? new float[16];

        /// <summary>
        /// This indexer is read-only in this stub, unlike Unity's, which can also be set.
        /// </summary>
        public float this[int row, int column] => M[row * 4 + column];

        public static Matrix4x4 identity => new Matrix4x4(new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });

        /// <summary>Translation, rotation and scale in one matrix.</summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 xAxis = q * new Vector3(s.x, 0, 0), yAxis = q * new Vector3(0, s.y, 0), zAxis = q * new Vector3(0, 0, s.z);
            return new Matrix4x4(new float[]
            {
                xAxis.x, yAxis.x, zAxis.x, pos.x,
                xAxis.y, yAxis.y, zAxis.y, pos.y,
                xAxis.z, yAxis.z, zAxis.z, pos.z,
                0, 0, 0, 1,
            });
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += a[i, k] * b[k, j];
            return new Matrix4x4(r);
        }

        public Vector3 MultiplyPoint3x4(Vector3 p) => new Vector3(
            this[0, 0] * p.x + this[0, 1] * p.y + this[0, 2] * p.z + this[0, 3],
            this[1, 0] * p.x + this[1, 1] * p.y + this[1, 2] * p.z + this[1, 3],
            this[2, 0] * p.x + this[2, 1] * p.y + this[2, 2] * p.z + this[2, 3]);
    }
}
