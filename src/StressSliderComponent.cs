/*
 * Shows stress as a bar and a translated percentage, and updates when stress or the language
 * changes. The bar is tweened to an x scale equal to stress, so stress is expected to be between 0
 * and 1. The last value is kept so that OnEnable can replay the tween after OnDisable has reset
 * the bar to zero.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StressSliderComponent : MonoBehaviour
{
    public Image Slide;
    public TextMeshProUGUI Level;
    float value;

    private void Start()
    {
        GameManager.GameData.OnStressChanged += this.SetStress;
        OptionsMenuManager.OnLanguageChanged += OnLanguageChanged;
        this.SetStress(GameManager.GameData.Stress);
    }

    private void OnDestroy()
    {
        GameManager.GameData.OnStressChanged -= this.SetStress;
        OptionsMenuManager.OnLanguageChanged -= OnLanguageChanged;
    }

    /// <summary>
    /// Sets the Stress Text and Slider
    /// </summary>
    /// <param name="stress"></param>
    private void SetStress(float stress)
    {
        this.SetText(stress);
        this.value = stress;
        LeanTween.scale(this.Slide.rectTransform, new Vector2(this.value, 1), 0.5f);
    }

    // Restore the scale each time OnEnable is called.
    private void OnEnable()
    {
        LeanTween.scale(this.Slide.rectTransform, new Vector2(this.value, 1), 0.5f);
    }

    private void OnDisable()
    {
        LeanTween.cancel(this.Slide.rectTransform);
        this.Slide.transform.localScale = new Vector3(0, 1, 1);
    }

    private void OnLanguageChanged(Languages language)
    {
        // Rerunning SetStress rebuilds the text in the new language and replays the bar tween.
        this.SetStress(GameManager.GameData.Stress);
    }

    /// <summary>
    /// Creates the formatted text
    /// </summary>
    /// <param name="stress"></param>
    private void SetText(float stress)
    {
        // This floors rather than rounds, so a stress of 0.456 gives 45.6 and shows as 45%.
        this.Level.text = TextReplacer.Replace($"[stress] {Mathf.Floor(stress * 100)}%");
    }
}
