/*
 * Opens the Link URL on click. Over 0.25 seconds, it fades the Image colour to UIManager.Hover on
 * pointer enter and to UIManager.Selected on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class OpenHyperLinkComponent : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public string Link;
    private Image background;

    public void OnPointerClick(PointerEventData eventData)
    {
        Application.OpenURL(Link);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Cancelling first stops an unfinished fade from fighting the new one, and starting from
        // the current colour lets a quick exit reverse smoothly.
        LeanTween.cancel(this.gameObject);
        LeanTween.value(this.gameObject, this.ColorUpdate, this.background.color, UIManager.Hover, 0.25f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        LeanTween.cancel(this.gameObject);
        LeanTween.value(this.gameObject, this.ColorUpdate, this.background.color, UIManager.Selected, 0.25f);
    }

    void Start()
    {
        this.background = this.GetComponent<Image>();
    }

    private void ColorUpdate(Color color)
    {
        this.background.color = color;
    }
}
