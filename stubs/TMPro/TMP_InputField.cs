// Stands in for TextMeshPro's TMPro.TMP_InputField: a text field that the player types into.
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>A text field; text typed through the host goes to the selected one.</summary>
    public class TMP_InputField : Selectable, IPointerClickHandler
    {
        /// <summary>The text in the field; empty by default.</summary>
        public string text { get; set; } = string.Empty;

        /// <summary>Focuses the field for typing: it becomes the selected object.</summary>
        public void ActivateInputField()
        {
            Select();
        }

        /// <summary>A click focuses the field when interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable())
            {
                ActivateInputField();
            }
        }
    }
}
