/*
 * Shows the date and money in a bar that slides into view when either changes or the right mouse
 * button is pressed, then slides back out after Delay seconds. Start subscribes to both GameData
 * events and fills the texts once, and OnDestroy removes the handlers.
 */
using TMPro;
using UnityEngine;

public class DateMoneyBarManager : MonoBehaviour
{
    public float Delay = 2f;
    public TextMeshProUGUI DateText;
    public TextMeshProUGUI MoneyText;
    public GameObject DateMoneyBarObject;
    private RectTransform parent;
    private float height;

    private void Hide()
    {
        // Moves up by the bar's own height from the parent's half-height, after Delay keeps it in
        // view.
        LeanTween.moveLocalY(DateMoneyBarObject, GetPosition() + height, 0.25f).setDelay(Delay);
    }

    private void OnDestroy()
    {
        GameManager.GameData.OnDateChanged -= OnDateChanged;
        GameManager.GameData.OnMoneyChanged -= OnMoneyChanged;
    }

    private void Start()
    {
        parent = transform.parent.GetComponent<RectTransform>();
        height = DateMoneyBarObject.GetComponent<RectTransform>().rect.height;
        GameManager.GameData.OnDateChanged += OnDateChanged;
        GameManager.GameData.OnMoneyChanged += OnMoneyChanged;
        OnDateChanged(GameManager.GameData.DateData);
        OnMoneyChanged(GameManager.GameData.Money);
    }

    private void TweenUI()
    {
        // Cancelling first lets a new change restart the slide instead of stacking tweens.
        LeanTween.cancel(DateMoneyBarObject);
        // Targets 10 units below half the parent's height, for example 190 for a parent 400 high.
        LeanTween.moveLocalY(DateMoneyBarObject, GetPosition() - 10, 0.25f).setOnComplete(Hide);
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            UpdateData(GameManager.GameData.DateData);
        }
    }

    private void OnDateChanged(DateData date)
    {
        UpdateData(date);
    }

    /// <summary>
    /// The money argument goes unused, because UpdateData reads money from GameData.
    /// </summary>
    private void OnMoneyChanged(int money)
    {
        UpdateData(GameManager.GameData.DateData);
    }

    private void UpdateData(DateData date)
    {
        try
        {
            DateText.text = date.ToString();
            MoneyText.text = TextReplacer.Replace($"[$]{GameManager.GameData.Money}");
            TweenUI();
        }
        catch { }

    }

    private float GetPosition()
    {
        return parent.rect.height / 2;
    }
}
