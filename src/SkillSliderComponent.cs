using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one skill's level and experience bar, chosen by SkillType.
/// </summary>
public class SkillSliderComponent : MonoBehaviour
{
    public SkillType SkillType;
    public Image Slide;
    public TextMeshProUGUI Level;
    private float value;

    private void Start()
    {
        GameManager.GameData.OnSkillChanged += this.SetData;
        OptionsMenuManager.OnLanguageChanged += OnLanguageChanged;
        this.SetData(GameManager.GameData.GetSkillByType(this.SkillType));
    }

    private void OnDestroy()
    {
        GameManager.GameData.OnSkillChanged -= this.SetData;
        OptionsMenuManager.OnLanguageChanged -= OnLanguageChanged;
    }

    /// <summary>
    /// Sets the skill slider based upon the data
    /// </summary>
    /// <param name="skill"></param>
    /// <param name="changed"></param>
    private void SetData(Skill skill, bool changed = false)
    {
        // OnSkillChanged fires for every skill; only the matching type updates this slider.
        if (skill.SkillType == this.SkillType)
        {
            this.SetText(skill);
            // Experience is used directly as the x scale, so a value of 0 to 1 fills the bar.
            this.value = skill.Experience;
            LeanTween.scale(this.Slide.rectTransform, new Vector2(this.value, 1), 0.5f);
        }
    }

    // Restore the scale each time OnEnable is called.
    private void OnEnable()
    {
        // Starts from the zero scale set in OnDisable, so the bar regrows each time it is shown.
        LeanTween.scale(this.Slide.rectTransform, new Vector2(this.value, 1), 0.5f);
    }

    private void OnDisable()
    {
        LeanTween.cancel(this.Slide.rectTransform);
        this.Slide.transform.localScale = new Vector3(0, 1, 1);
    }

    private void OnLanguageChanged(Languages language)
    {
        // Only the text changes on a language switch; the bar keeps its value.
        this.SetText(GameManager.GameData.GetSkillByType(this.SkillType));
    }

    /// <summary>
    /// Creates the Text and replaces the skill language strings if available
    /// </summary>
    /// <param name="skill"></param>
    private void SetText(Skill skill)
    {
        // The enum name in lower case is the translation key, so SkillType names must match
        // bracketed keys.
        string skillName = Enum.GetName(typeof(SkillType), this.SkillType);
        this.Level.text = TextReplacer.Replace($"[{skillName.ToLower()}] [level]: {skill.Level}");
    }
}
