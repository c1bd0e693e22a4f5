// Stands in for Unity's UnityEngine.Screen and UnityEngine.Resolution: the display modes, the
// current one and full screen.
using System;

namespace UnityEngine
{
    /// <summary>A display mode.</summary>
    [Serializable]
    public struct Resolution
    {
        /// <summary>Width in pixels.</summary>
        public int width;

        /// <summary>Height in pixels.</summary>
        public int height;

        /// <summary>Refresh rate in Hz.</summary>
        public int refreshRate;

        internal Resolution(int width, int height, int refreshRate)
        {
            this.width = width;
            this.height = height;
            this.refreshRate = refreshRate;
        }

        /// <summary>"width x height @ rate Hz".</summary>
        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }

    /// <summary>The screen.</summary>
    public static class Screen
    {
        private static readonly Resolution[] modes =
        {
            new Resolution(640, 480, 60),
            new Resolution(1280, 720, 60),
            new Resolution(1280, 720, 144),
            new Resolution(1600, 900, 60),
            new Resolution(1920, 1080, 60),
            new Resolution(1920, 1080, 144),
        };

        private static Resolution current = modes[4];

        /// <summary>The display modes the screen offers.</summary>
        public static Resolution[] resolutions => (Resolution[])modes.Clone();

        /// <summary>The mode in use.</summary>
        public static Resolution currentResolution => current;

        /// <summary>Whether the game fills the screen.</summary>
        public static bool fullScreen { get; set; } = true;

        /// <summary>Changes the mode in use and full screen.</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            current = new Resolution(width, height, current.refreshRate);
            fullScreen = fullscreen;
        }
    }
}
