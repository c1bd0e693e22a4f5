// Stands in for Unity's asset types: UnityEngine.Sprite, Texture, RenderTexture, AudioClip,
// TextAsset, Material and Shader, with what the game reads of them.
namespace UnityEngine
{
    /// <summary>An image.</summary>
    public class Texture : Object
    {
        /// <summary>Width in pixels.</summary>
        public int width { get; internal set; }

        /// <summary>Height in pixels.</summary>
        public int height { get; internal set; }
    }

    /// <summary>A texture drawn into, such as a camera's picture.</summary>
    public sealed class RenderTexture : Texture
    {
        /// <summary>Makes one of that size and depth.</summary>
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Makes it ready to draw into; nothing is drawn here.</summary>
        public bool Create() => true;
    }

    /// <summary>A picture from an image file, with its rectangle in pixels.</summary>
    public sealed class Sprite : Object
    {
        internal Sprite(string name, int width, int height)
        {
            this.name = name;
            rect = new Rect(0f, 0f, width, height);
        }

        /// <summary>Its rectangle in its image, in pixels.</summary>
        public Rect rect { get; }
    }

    /// <summary>A sound, with its length.</summary>
    public sealed class AudioClip : Object
    {
        internal AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        /// <summary>Its length in seconds.</summary>
        public float length { get; }
    }

    /// <summary>A text file.</summary>
    public sealed class TextAsset : Object
    {
        internal TextAsset(string name, string text)
        {
            this.name = name;
            this.text = text;
        }

        /// <summary>The file's text.</summary>
        public string text { get; }
    }

    /// <summary>How a renderer draws, by a shader.</summary>
    public sealed class Material : Object
    {
        /// <summary>Makes a material of the shader, named after it.</summary>
        public Material(Shader shader)
        {
            name = shader?.name ?? string.Empty;
        }

        internal Material(string name)
        {
            this.name = name;
        }

    }

    /// <summary>A drawing program, found by name.</summary>
    public sealed class Shader : Object
    {
        private Shader(string name)
        {
            this.name = name;
        }

        /// <summary>The shader of that name.</summary>
        public static Shader Find(string name) => new Shader(name);
    }
}
