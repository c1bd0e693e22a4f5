// Stands in for Unity's UnityEngine.UI.ColorBlock: a control's tints for each of its states.
namespace UnityEngine.UI
{
    /// <summary>The tints of a Selectable.</summary>
    public struct ColorBlock
    {
        /// <summary>Tint at rest.</summary>
        public Color normalColor;
        /// <summary>Tint under the pointer.</summary>
        public Color highlightedColor;
        /// <summary>Tint while pressed.</summary>
        public Color pressedColor;
        /// <summary>Tint when selected.</summary>
        public Color selectedColor;
        /// <summary>Tint when not interactable.</summary>
        public Color disabledColor;
        /// <summary>Multiplies the tints.</summary>
        public float colorMultiplier;
        /// <summary>Seconds a tint change takes.</summary>
        public float fadeDuration;
    }
}
