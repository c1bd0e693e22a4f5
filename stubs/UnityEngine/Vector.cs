// Stands in for Unity's UnityEngine.Vector2 and UnityEngine.Vector3: points and sizes, with
// Unity's implicit conversions between the two.
using System;

namespace UnityEngine
{
    /// <summary>A 2D vector.</summary>
    [Serializable]
    public struct Vector2 : IEquatable<Vector2>
    {
        /// <summary>The components.</summary>
        public float x, y;

        /// <summary>Makes a vector.</summary>
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>(0, 0).</summary>
        public static Vector2 zero => new Vector2(0f, 0f);

        /// <summary>(1, 1).</summary>
        public static Vector2 one => new Vector2(1f, 1f);

        /// <summary>Adds component by component.</summary>
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        /// <summary>Subtracts component by component.</summary>
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        /// <summary>Scales.</summary>
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        /// <summary>Scales.</summary>
        public static Vector2 operator *(float d, Vector2 a) => a * d;

        /// <summary>Divides.</summary>
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

        /// <summary>Equal components.</summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.Equals(b);

        /// <summary>Different components.</summary>
        public static bool operator !=(Vector2 a, Vector2 b) => !a.Equals(b);

        /// <summary>(x, y, 0).</summary>
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

        /// <summary>(x, y) of a Vector3.</summary>
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        /// <summary>Equal components.</summary>
        public bool Equals(Vector2 other) => x == other.x && y == other.y;

        /// <summary>Equal components.</summary>
        public override bool Equals(object obj) => obj is Vector2 v && Equals(v);

        /// <summary>From the components.</summary>
        public override int GetHashCode() => HashCode.Combine(x, y);

        /// <summary>"(x, y)".</summary>
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##})");
    }

    /// <summary>A 3D vector.</summary>
    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
    {
        /// <summary>The components.</summary>
        public float x, y, z;

        /// <summary>Makes a vector.</summary>
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>(0, 0, 0).</summary>
        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        /// <summary>(1, 1, 1).</summary>
        public static Vector3 one => new Vector3(1f, 1f, 1f);

        /// <summary>Adds component by component.</summary>
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        /// <summary>Subtracts component by component.</summary>
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        /// <summary>Scales.</summary>
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>Scales.</summary>
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        /// <summary>Divides.</summary>
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        /// <summary>Equal components.</summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.Equals(b);

        /// <summary>Different components.</summary>
        public static bool operator !=(Vector3 a, Vector3 b) => !a.Equals(b);

        /// <summary>Equal components.</summary>
        public bool Equals(Vector3 other) => x == other.x && y == other.y && z == other.z;

        /// <summary>Equal components.</summary>
        public override bool Equals(object obj) => obj is Vector3 v && Equals(v);

        /// <summary>From the components.</summary>
        public override int GetHashCode() => HashCode.Combine(x, y, z);

        /// <summary>"(x, y, z)".</summary>
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }
}
