// Stands in for TextMeshPro's TMPro.TMP_Text: the base of the text elements.
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>A drawn text.</summary>
    public abstract class TMP_Text : Graphic
    {
        /// <summary>The text shown; empty by default.</summary>
        public string text { get; set; } = string.Empty;
    }
}
