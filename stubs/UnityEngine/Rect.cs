// Stands in for Unity's UnityEngine.Rect and UnityEngine.Bounds: a 2D rectangle and a box's size.
using System;

namespace UnityEngine
{
    /// <summary>A rectangle: its corner and its size.</summary>
    [Serializable]
    public struct Rect
    {
        /// <summary>The corner and the size.</summary>
        public float x, y, width, height;

        /// <summary>Makes a rectangle.</summary>
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        /// <summary>(width, height).</summary>
        public Vector2 size => new Vector2(width, height);
    }

    /// <summary>A box; only its size is kept.</summary>
    public struct Bounds
    {
        internal Bounds(Vector3 size)
        {
            this.size = size;
        }

        /// <summary>The size.</summary>
        public Vector3 size { get; }
    }
}
