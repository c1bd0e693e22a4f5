// Stands in for Unity's UnityEngine.Random: random numbers.
namespace UnityEngine
{
    /// <summary>Random numbers.</summary>
    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>A number from 0 to 1.</summary>
        public static float value => (float)random.NextDouble();

        /// <summary>A number from min to max.</summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        /// <summary>A whole number from min up to, not including, max.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }
}
