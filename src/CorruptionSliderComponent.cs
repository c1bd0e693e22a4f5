using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CorruptionSliderComponent : MonoBehaviour
{
    public Image Slide;
    public TextMeshProUGUI Level;
    private float value;

    private void Start()
    {
        GameManager.GameData.OnSkillChanged += this.SetCorruption;
        OptionsMenuManager.OnLanguageChanged += OnLanguageChanged;
        // Skill is unused here, so the initial call passes null.
        this.SetCorruption(null, false);
    }

    private void OnDestroy()
    {
        GameManager.GameData.OnSkillChanged -= this.SetCorruption;
        OptionsMenuManager.OnLanguageChanged -= OnLanguageChanged;
    }

    /// <summary>
    /// Sets the Corruption Text and Slider
    /// </summary>
    /// <param name="skill"></param>
    /// <param name="changed"></param>
    private void SetCorruption(Skill skill, bool changed)
    {
        // The integer part of Corruption is the level and the fraction the bar; 3.4 shows level 3
        // with the bar at 0.4 width.
        float corruption = GameManager.GameData.Corruption;
        int level = (int)corruption;
        float currentExperience = corruption - level;

        this.SetText(level);
        this.value = currentExperience;
        // The bar fills by x scale over half a second.
        LeanTween.scale(this.Slide.rectTransform, new Vector2(this.value, 1), 0.5f);
    }

    // Restore the scale each time OnEnable is called.
    private void OnEnable()
    {
        // OnDisable zeroes the scale, so enabling animates back up from empty to the stored value.
        LeanTween.scale(this.Slide.rectTransform, new Vector2(this.value, 1), 0.5f);
    }

    private void OnDisable()
    {
        LeanTween.cancel(this.Slide.rectTransform);
        // The tween is cancelled first so a running one cannot overwrite the reset scale.
        this.Slide.transform.localScale = new Vector3(0, 1, 1);
    }

    private void OnLanguageChanged(Languages language)
    {
        this.SetCorruption(null, false);
    }

    /// <summary>
    /// Creates the Text and replaces the skill language strings if available
    /// </summary>
    /// <param name="level"></param>
    private void SetText(int level)
    {
        this.Level.text = TextReplacer.Replace($"[corrupt] [level]: {level}");
    }
}
