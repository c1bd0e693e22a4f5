/*
 * Forwards pointer enter, exit and click on this image to its PanelGroup. It registers with the
 * group in Awake, so scene objects are in the group's list before the group's Start selects the
 * first tab.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class PanelTabButton : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler,
    IPointerExitHandler
{
    public PanelGroup PanelGroup;
    public UnityEvent OnClick;
    [HideInInspector]public Image Image;

    public void OnPointerClick(PointerEventData eventData)
    {
        // The group switches panels before OnClick runs, so its handlers see the new panel active.
        PanelGroup.OnTabSelected(this);
        OnClick?.Invoke();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        PanelGroup.OnTabEnter(this);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        PanelGroup.OnTabLeave(this);
    }

    private void Awake()
    {
        Image = GetComponent<Image>();
        if (PanelGroup != null)
        {
            PanelGroup.AddButton(this);
        }
    }
}
