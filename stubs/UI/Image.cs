// Stands in for Unity's UnityEngine.UI.Image: a UI element drawn from a sprite.
namespace UnityEngine.UI
{
    /// <summary>A UI image.</summary>
    public class Image : Graphic
    {
        /// <summary>How the sprite fills the element.</summary>
        public enum Type
        {
            /// <summary>Stretched whole.</summary>
            Simple,
            /// <summary>Nine-sliced: the borders keep their size.</summary>
            Sliced,
        }

        /// <summary>The sprite drawn, or null.</summary>
        public Sprite sprite { get; set; }

        /// <summary>How the sprite fills the element.</summary>
        public Type type { get; set; }

        /// <summary>Scales the sliced borders.</summary>
        public float pixelsPerUnitMultiplier { get; set; } = 1f;
    }
}
