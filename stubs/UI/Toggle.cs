// Stands in for Unity's UnityEngine.UI.Toggle: a check box that a click flips.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>An on/off control.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        private bool on;

        /// <summary>Raised with the new state when it changes.</summary>
        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

        /// <summary>The state; setting a different one raises onValueChanged.</summary>
        public bool isOn
        {
            get
            {
                return on;
            }
            set
            {
                SetValue(ref on, value, onValueChanged);
            }
        }

        /// <summary>Flips the state when interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }
}
