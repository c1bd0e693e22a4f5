// Stands in for Unity's UnityEngine.Renderer, SpriteRenderer, SortingLayer, Camera and
// BoxCollider2D: what draws a sprite in the scene, the sorting layers, a camera into a texture and
// a 2D hit box. Nothing is drawn; the values are kept.
using System;

namespace UnityEngine
{
    /// <summary>Something drawn in the scene.</summary>
    public class Renderer : Component
    {
        /// <summary>How it is drawn.</summary>
        public Material material { get; set; }

        /// <summary>The name of the sorting layer it is drawn on.</summary>
        public string sortingLayerName { get; set; } = "Default";

        /// <summary>The box it covers.</summary>
        public virtual Bounds bounds => new Bounds(Vector3.zero);
    }

    /// <summary>Draws a sprite.</summary>
    public sealed class SpriteRenderer : Renderer
    {
        /// <summary>The sprite drawn.</summary>
        public Sprite sprite { get; set; }

        /// <summary>The tint.</summary>
        public Color color { get; set; } = Color.white;

        /// <summary>The sprite's size in pixels, scaled by the transform.</summary>
        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                {
                    return new Bounds(Vector3.zero);
                }

                Vector3 scale = transform.localScale;
                return new Bounds(new Vector3(sprite.rect.width * Math.Abs(scale.x), sprite.rect.height * Math.Abs(scale.y), 0f));
            }
        }
    }

    /// <summary>A sorting layer: its name and its value.</summary>
    public struct SortingLayer
    {
        /// <summary>Makes a layer, as the project settings would hold it.</summary>
        public SortingLayer(string name, int value)
        {
            this.name = name;
            this.value = value;
        }

        /// <summary>The layer's name.</summary>
        public string name { get; }

        /// <summary>The layer's value.</summary>
        public int value { get; }

        /// <summary>The project's layers; the game's start sets them.</summary>
        public static SortingLayer[] layers { get; set; } = Array.Empty<SortingLayer>();
    }

    /// <summary>A camera that draws into a texture.</summary>
    public sealed class Camera : Behaviour
    {
        /// <summary>The camera tagged main; there is none here.</summary>
        public static Camera main => null;

        /// <summary>Whether it draws without perspective.</summary>
        public bool orthographic { get; set; }

        /// <summary>Half the height it sees, when orthographic.</summary>
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The texture it draws into.</summary>
        public RenderTexture targetTexture { get; set; }
    }

    /// <summary>A 2D box that pointer events hit.</summary>
    public sealed class BoxCollider2D : Behaviour
    {
        /// <summary>The box's size.</summary>
        public Vector2 size { get; set; } = Vector2.one;

        /// <summary>The box's centre from the object's position.</summary>
        public Vector2 offset { get; set; }
    }
}
