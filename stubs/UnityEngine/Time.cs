// Stands in for Unity's UnityEngine.Time: every frame here lasts 0.02 s.
namespace UnityEngine
{
    /// <summary>The frame's time.</summary>
    public static class Time
    {
        /// <summary>The length of a fixed step, 0.02 s.</summary>
        public const float fixedDeltaTime = 0.02f;

        /// <summary>The length of this frame, 0.02 s.</summary>
        public static float deltaTime => fixedDeltaTime;

        /// <summary>The time at the start of this frame, in seconds since the scene began.</summary>
        public static float time { get; private set; }

        internal static void Advance()
        {
            time += fixedDeltaTime;
        }

        internal static void Clear()
        {
            time = 0f;
        }
    }
}
