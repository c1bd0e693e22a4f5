// Stands in for Unity's UnityEngine.UI.Slider: a value that the player drags.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>A slider; the host sets its value as dragging would.</summary>
    public class Slider : Selectable
    {
        private float current;

        /// <summary>Raised with the new value when it changes.</summary>
        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        /// <summary>The value; setting a different one raises onValueChanged.</summary>
        public float value
        {
            get
            {
                return current;
            }
            set
            {
                SetValue(ref current, value, onValueChanged);
            }
        }
    }
}
