// Stands in for Unity's UnityEngine.Color: an RGBA colour of floats.
using System;

namespace UnityEngine
{
    /// <summary>A colour: red, green, blue and alpha.</summary>
    [Serializable]
    public struct Color : IEquatable<Color>
    {
        /// <summary>The channels.</summary>
        public float r, g, b, a;

        /// <summary>Makes a colour.</summary>
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>Makes an opaque colour.</summary>
        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        /// <summary>(0, 0, 0, 0).</summary>
        public static Color clear => new Color(0f, 0f, 0f, 0f);

        /// <summary>(1, 1, 1, 1).</summary>
        public static Color white => new Color(1f, 1f, 1f, 1f);

        /// <summary>(0, 0, 0, 1).</summary>
        public static Color black => new Color(0f, 0f, 0f, 1f);

        /// <summary>Equal channels.</summary>
        public static bool operator ==(Color x, Color y) => x.Equals(y);

        /// <summary>Different channels.</summary>
        public static bool operator !=(Color x, Color y) => !x.Equals(y);

        /// <summary>Equal channels.</summary>
        public bool Equals(Color other) => r == other.r && g == other.g && b == other.b && a == other.a;

        /// <summary>Equal channels.</summary>
        public override bool Equals(object obj) => obj is Color c && Equals(c);

        /// <summary>From the channels.</summary>
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);

        /// <summary>"RGBA(r, g, b, a)".</summary>
        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})");
    }
}
