// Stand-in for Unity's UnityEngine.Random: int ranges exclude the maximum, float ranges include it.
namespace UnityEngine
{
    /// <summary>The engine's random numbers.</summary>
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);

        /// <summary>An int in [min, max), or min when max is not above it.</summary>
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        public static float value => (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24));
    }
}
