/*
 * Shows its message in the shared tooltip while the pointer is over this object and hides it on
 * exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ToolTipComponent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public string ToolTipMessage;

    public void OnPointerEnter(PointerEventData eventData)
    {
        ToolTip.Show(ToolTipMessage);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ToolTip.Hide();
    }
}
