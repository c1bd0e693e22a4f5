using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class Skill
{
    public int Level;
    public SkillType SkillType;

    [SerializeField]
    private float experience;

    /// <summary>
    /// Constructor for Skill class.
    /// </summary>
    public Skill(SkillType skillType)
    {
        SkillType = skillType;
    }

    /// <summary>
    /// Default setup for player skills on new game.
    /// </summary>
    public static List<Skill> CreateSkills()
    {
        List<Skill> skills = new List<Skill>();

        // One skill per SkillType value, in enum order, at level 0 with no experience.
        Enum.GetValues(typeof(SkillType)).Cast<SkillType>().ToList().ForEach(st => skills.Add(new Skill(st)));

        return skills;
    }

    /// <summary>
    /// Add or subtract from this skill's experience.
    /// </summary>
    public float Experience
    {
        get
        {
            return experience;
        }

        // At most one level per set: 0.8 + 0.5 gives Level + 1 and 0.3, while 0 + 2.5 gives Level
        // + 1 and 1.5.
        set
        {
            experience = value;

            if (experience >= 1.0f)
            {
                Level += 1;
                experience -= 1;
            }

        }
    }
}
