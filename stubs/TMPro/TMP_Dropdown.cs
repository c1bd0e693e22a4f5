// Stands in for TextMeshPro's TMPro.TMP_Dropdown: a list of options, one of them chosen.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>A drop-down list; the host sets its value as picking would.</summary>
    public class TMP_Dropdown : Selectable
    {
        /// <summary>One entry of the list.</summary>
        public class OptionData
        {
            /// <summary>An entry showing that text.</summary>
            public OptionData(string text)
            {
                this.text = text;
            }

            /// <summary>The entry's text.</summary>
            public string text { get; set; }
        }

        private int current;

        /// <summary>The entries, in order.</summary>
        public List<OptionData> options { get; set; } = new List<OptionData>();

        /// <summary>Raised with the new index when it changes.</summary>
        public UnityEvent<int> onValueChanged { get; set; } = new UnityEvent<int>();

        /// <summary>The index of the chosen entry (not clamped); setting a different one raises onValueChanged.</summary>
        public int value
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
