/*
 * Runs one shared tooltip that follows the mouse. Static Show and Hide act on the instance from
 * the most recent Awake. Show sets the text, activates the object and scales it up from zero.
 * While the tooltip is active, Update places it at the pointer in the parent's local space. It
 * then pulls it back if it would pass the right or top edge of a 1920 by 1080 anchored area.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ToolTip : MonoBehaviour
{
    static ToolTip instance;
    private RectTransform rectTransform;
    private float tweenTime = .1f;
    private TextMeshProUGUI textBox;

    public static void Hide()
    {
        instance.HideToolTip();
    }

    public static void Show(string text)
    {
        instance.ShowToolTip(text);
    }

    private void Awake()
    {
        // The last instance to wake becomes the target of Show and Hide, and it hides itself at
        // once, so Update does nothing until Show.
        instance = this;
        rectTransform = GetComponent<RectTransform>();
        textBox = GetComponentInChildren<TextMeshProUGUI>();
        HideToolTip();
    }

    void HideToolTip()
    {
        gameObject.SetActive(false);
    }

    void ShowToolTip(string text)
    {
        textBox.text = text;
        // Scale is reset to zero so every show pops in over tweenTime, which is 0.1 seconds.
        rectTransform.localScale = Vector3.zero;
        gameObject.SetActive(true);
        LeanTween.scale(gameObject, Vector3.one, tweenTime);
    }

    private void Update()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        Vector2 position;
        // Converts the screen-space mouse position into the parent rectangle's local coordinates
        // using the main camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            transform.parent.GetComponent<RectTransform>(), Input.mousePosition,
            Camera.main, out position);
        transform.localPosition = position;

        Vector2 anchored = rectTransform.anchoredPosition;
        // Only positive overflow is corrected, keeping a 10-unit margin. For example, with width
        // 300 and x at 1700, 2000 exceeds 1920, so x becomes 1610.
        if (anchored.x + rectTransform.rect.width > 1920f)
        {
            anchored.x = 1920f - rectTransform.rect.width - 10f;
        }
        if(anchored.y + rectTransform.rect.height > 1080f)
        {
            anchored.y = 1080f - rectTransform.rect.height - 10f;
        }

        rectTransform.anchoredPosition = anchored;
    }
}
