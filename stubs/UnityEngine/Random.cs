// Stand-in for UnityEngine.Random (the Unity engine is not available here).
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>A float between min and max, both included.</summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        /// <summary>An int from min up to max, max left out (min when they are equal).</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }
}
