// Stands in for Unity's UnityEngine.CanvasGroup: fades, locks and hides from the pointer a whole
// part of the UI at once.
namespace UnityEngine
{
    /// <summary>Settings for its object and everything below it.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        /// <summary>Opacity of the part; 0 shows nothing of it.</summary>
        public float alpha { get; set; } = 1f;

        /// <summary>False makes the controls below it non-interactable.</summary>
        public bool interactable { get; set; } = true;

        /// <summary>False lets no pointer event reach anything below it.</summary>
        public bool blocksRaycasts { get; set; } = true;
    }
}
