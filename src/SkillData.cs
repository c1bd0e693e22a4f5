/*
 * On story completion, skipped or not, adds ExperienceValue to the skill of SkillType through
 * GameData, which posts the notice and raises the event.
 */
using System;

[Serializable]
public class SkillData : IOnComplete
{
    public bool HasSkillData;
    public SkillType SkillType;
    public float ExperienceValue;

    public void CheckRequirements(Story story)
    {
    }

    public void OnComplete(Story story, bool skipped)
    {
        GameManager.GameData.AddExperience(SkillType, ExperienceValue);
    }
}
