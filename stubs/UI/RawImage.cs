// Stands in for Unity's UnityEngine.UI.RawImage: a UI element drawn from a texture.
namespace UnityEngine.UI
{
    /// <summary>A UI image drawn from a texture.</summary>
    public class RawImage : Graphic
    {
        /// <summary>The texture drawn, or null.</summary>
        public Texture texture { get; set; }
    }
}
