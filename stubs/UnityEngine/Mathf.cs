// Stands in for Unity's UnityEngine.Mathf: the float helpers the game calls.
using System;

namespace UnityEngine
{
    /// <summary>Float maths.</summary>
    public static class Mathf
    {
        /// <summary>The value kept within min and max.</summary>
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        /// <summary>The value kept within min and max.</summary>
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

        /// <summary>The smaller.</summary>
        public static float Min(float a, float b) => a < b ? a : b;

        /// <summary>The larger.</summary>
        public static float Max(float a, float b) => a > b ? a : b;

        /// <summary>Rounded down.</summary>
        public static float Floor(float f) => (float)Math.Floor(f);
    }
}
