// Stands in for Unity's UnityEngine.UI.Button: a click raises onClick.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A push button.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        /// <summary>Raised by a click while the button is interactable.</summary>
        public UnityEvent onClick { get; set; } = new UnityEvent();

        /// <summary>Raises onClick when interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }
}
