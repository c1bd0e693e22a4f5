// Stands in for Unity's UnityEngine.UI.Graphic: the base of everything the UI draws.
namespace UnityEngine.UI
{
    /// <summary>A drawn UI element: its colour and whether it takes the pointer.</summary>
    public abstract class Graphic : MonoBehaviour
    {
        /// <summary>The tint; white by default. Alpha 0 draws nothing.</summary>
        public Color color { get; set; } = Color.white;

        /// <summary>Whether the pointer can hit it.</summary>
        public bool raycastTarget { get; set; } = true;

        /// <summary>The object's transform, which is always a RectTransform.</summary>
        public RectTransform rectTransform => (RectTransform)transform;
    }
}
