/*
 * A single confirm and cancel dialog driven through static members. Callers set the texts, Object
 * and Confirm, then call Show. Clicking confirm passes Object to Confirm without hiding the box,
 * so the handler must call Hide itself, as BuyItem does. Clicking cancel only hides it.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogBox : MonoBehaviour
{
    private static DialogBox instance;
    private float tweenTime = 0.1f;

    [SerializeField]
    private TextMeshProUGUI textBox;
    [SerializeField]
    private Button confirmButton;
    [SerializeField]
    private Button cancelButton;

    public static DialogBox Instance { get { return instance; } }

    public static Action<object> Confirm;
    public static object Object;

    private RectTransform rectTransform;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }

        confirmButton.onClick.AddListener(OnConfirm);
        cancelButton.onClick.AddListener(OnCancel);
        rectTransform = GetComponent<RectTransform>();
        // Starts hidden, so the box appears only through Show.
        HideDialog();

    }

    public static void SetTextBoxText(string text)
    {
        // The search includes inactive children, so the text can be set while the box is hidden.
        instance.textBox.GetComponentInChildren<TextMeshProUGUI>(true).text = text;
    }

    public static void SetConfirmButtonText(string text)
    {
        instance.confirmButton.GetComponentInChildren<TextMeshProUGUI>(true).text = text;
    }

    public static void SetCancelButtonText(string text)
    {
        instance.cancelButton.GetComponentInChildren<TextMeshProUGUI>(true).text = text;
    }

    public static void Show()
    {
        instance.ShowDialog();
    }

    public static void Hide()
    {
        instance.HideDialog();
    }

    private void OnConfirm()
    {
        Confirm?.Invoke(Object);
    }

    private void OnCancel()
    {
        Hide();
    }

    private void ShowDialog()
    {
        // Scale starts at zero so the tween grows the box to full size over tweenTime, which is
        // 0.1 seconds.
        rectTransform.localScale = Vector3.zero;
        gameObject.SetActive(true);
        LeanTween.scale(gameObject, Vector3.one, tweenTime);
    }

    private void HideDialog()
    {
        gameObject.SetActive(false);
    }
}
