// Stands in for Unity's attributes that the game's scripts carry: serialization marks and the
// editor's hints, which change nothing here but what they mark for serialization.
using System;

namespace UnityEngine
{
    /// <summary>Serializes a private field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>Serializes a field by reference, so that it may hold a derived type.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeReference : Attribute
    {
    }

    /// <summary>Hides a field or event from the editor.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Event)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>Edits a string in a box of so many lines.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        /// <summary>The lines shown at least and at most; nothing here edits, so they are not kept.</summary>
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    /// <summary>Edits a number with a slider between min and max.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>The slider's ends; nothing here edits, so they are not kept.</summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    /// <summary>Puts a ScriptableObject type in the editor's Create menu.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        /// <summary>The name of a new asset's file.</summary>
        public string fileName { get; set; }

        /// <summary>The menu path.</summary>
        public string menuName { get; set; }
    }

    /// <summary>Says that a component needs another on the same object.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>Names the component needed.</summary>
        public RequireComponent(Type requiredComponent)
        {
            requiredType = requiredComponent;
        }

        /// <summary>The component needed.</summary>
        public readonly Type requiredType;
    }
}
