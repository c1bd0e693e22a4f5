/*
 * Serializable record of a skill type, a level and a HasRequired flag.
 */
using System;

[Serializable]
public class RequiredSkill
{
    public bool HasRequired;
    public int Level;
    public SkillType SkillType;
}
