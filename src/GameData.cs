/*
 * Holds the player state that is saved: skills, date, stress and money. Each modifier posts a
 * notice, changes the value and raises the matching event so listeners refresh. NewGame and Load
 * both end by raising every event with the current values. Load runs on a freshly deserialized
 * copy and copies its fields into GameManager.GameData, so the live instance and its subscribers
 * are kept.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameData : ILoadable
{
    public event Action<DateData> OnDateChanged;
    public event Action<Skill, bool> OnSkillChanged;
    public event Action<float> OnStressChanged;
    public event Action<int> OnMoneyChanged;

    [SerializeField]
    private List<Skill> skills;

    [SerializeField]
    private DateData dateData;

    [SerializeField]
    private float stress;

    [SerializeField]
    private int money;

    // Public accessors
    public List<Skill> Skills => skills;

    public DateData DateData => dateData;

    public float Stress => stress;

    public int Money => money;

    public float Corruption
    {
        get
        {
            return CalculateCorruption();
        }
    }

    /// <summary>
    /// Returns the first skill of that type, or null if none matches.
    /// </summary>
    public Skill GetSkillByType(SkillType skillType) => Skills.Find(skill => skill.SkillType == skillType);

    #region ModifyStats
    public void AddExperience(Skill skill, float amount)
    {
        skill.Experience += amount;

        VerticalNoticeComponent.Add(Notice.Default(string.Format("+ [{0}]", skill.SkillType.ToString().ToLower())));
        
        // true marks a change made in play; UpdateSkills raises the same event with false for
        // refreshes.
        OnSkillChanged?.Invoke(skill, true);
    }

    public void AddExperience(SkillType skillType, float amount) => AddExperience(GetSkillByType(skillType), amount);

    public void ModifyStress(float value, string text = "")
    {
        string message = text;

        // An empty text picks a default from the sign of the value; a zero change with no text
        // leaves the message empty, so Notify shows nothing.
        if (message == string.Empty)
        {
            if (value > 0)
            {
                message = string.Format("+ [stress]");
            }
            else if (value < 0)
            {
                message = string.Format("- [stress]");
            }
        }

        Notify(message);

        stress += value;

        // Stress stays between 0 and 1, so 0.9 plus 0.3 gives 1.0.
        stress = Mathf.Clamp(stress, 0.0f, 1.0f);

        OnStressChanged?.Invoke(Stress);
    }

    public void ModifyMoney(int value, string text = "")
    {
        string message = text;

        if (message == string.Empty)
        {
            if (value > 0)
            {
                message = string.Format("+ [$]{0}", value);
            }
            else if (value < 0)
            {
                // A loss is shown by its absolute value, so -30 reads "- [$]30".
                message = string.Format("- [$]{0}", Math.Abs(value));
            }
        }

        Notify(message);

        money += value;

        // Money never drops below zero: spending 150 out of 100 leaves 0.
        money = Math.Max(money, 0);

        OnMoneyChanged?.Invoke(money);
    }

    public void AdvanceTime()
    {
        dateData.AdvanceTime();
        OnDateChanged?.Invoke(DateData);
    }
    #endregion

    #region New/Load Game 
    public void NewGame()
    {
        skills = Skill.CreateSkills();
        dateData = DateData.StartingDate;
        stress = 0.0f;
        money = 100;

        UpdateData();
    }

    public void Load() // Call after Deserialization
    {
        GameData gameData = GameManager.GameData;
        gameData.skills = skills;
        gameData.dateData = dateData;
        gameData.stress = stress;
        gameData.money = money;
        gameData.UpdateData();
    }
    #endregion
    #region Helper Methods

    private void UpdateSkills() 
    {
        Skills.ForEach(skill => OnSkillChanged?.Invoke(skill, false));
    }

    private void Notify(string message)
    {
        if (message != string.Empty)
        {
            VerticalNoticeComponent.Add(Notice.Default(message));
        }
    }

    private void UpdateData()
    {
        UpdateSkills();
        OnStressChanged?.Invoke(stress);
        OnDateChanged?.Invoke(dateData);
        OnMoneyChanged?.Invoke(Money);
    }

    private float CalculateCorruption()
    {
        float corruption = 0.0f;

        // The result is the sum of each skill's Level and Experience, halved. A skill at level 2
        // with 0.5 experience and one at level 1 with none give (2.5 + 1) / 2 = 1.75.
        skills.ForEach(s => { corruption += s.Level; corruption += s.Experience; });

        corruption /= 2;

        return corruption;
    }
    #endregion
}
