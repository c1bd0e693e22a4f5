/*
 * A story is a set of scenes with trigger conditions and completion actions. RequirementsMet
 * checks the location, time and weekday triggers, then the stat, skill and earlier-story
 * conditions. Play hands the scenes to SceneManager and listens for scene ends. Once every listed
 * scene has ended, it stops listening and calls OnCompleted, which marks the story done, runs each
 * IOnComplete and stamps the time slot. GetStoryData and SetStoryData carry the saved fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stores an array of scene scripts and then waits to be played.
/// </summary>
[Serializable]
public class Story : IEquatable<Story>
{
    [SerializeReference]
    public List<IOnComplete> OnComplete = new List<IOnComplete>();

    public string Name = "New Story";
    public Location LocationTrigger;
    public WeekDays WeekDayTrigger;
    public TimeOfDay TimeOfDayTrigger = TimeOfDay.None;
    public List<string> StoryRequirements = new List<string>();
    public List<Skill> SkillRequirements = new List<Skill>();
    public float CorruptionRequirement;
    public float StressRequirement;
    public bool CorruptionIsGreater = true;
    public bool StressIsGreater = true;
    public bool PlayDuringDialog;
    public List<Scene> Scenes = new List<Scene>();

    /// <summary>
    /// Not saved; Play rebuilds the list each time.
    /// </summary>
    [NonSerialized]
    private List<Scene> completedScenes = new List<Scene>();

    [SerializeField]
    private bool completed;

    [SerializeField]
    private string dateCompleted;

    [SerializeField]
    private StoryArc storyArc;

    public bool Completed => completed;

    public string DateCompleted => dateCompleted;

    public Story(StoryArc storyArc)
    {
        this.storyArc = storyArc;
    }

    public void Play()
    {
        // A story without scenes completes at once and never touches SceneManager.
        if (Scenes.Count == 0)
        {
            OnCompleted();
            return;
        }

        Queue<Scene> sceneQueue = new Queue<Scene>();
        completedScenes = new List<Scene>();

        foreach (Scene scene in Scenes)
        {
            sceneQueue.Enqueue(scene);
        }

        Scene s = sceneQueue.Dequeue();

        // The handler is removed only in EndOfScene, after all scenes are counted.
        SceneManager.EndOfScene += EndOfScene;

        // The first scene was taken out to start directly, so the queue holds only the rest.
        SceneManager.SceneQueue = sceneQueue;

        SceneManager.StartScene(s, 0);
    }

    public void EndOfScene(Scene scene)
    {
        // Ends of scenes not in this story are ignored; a story with three scenes completes after
        // the third matching end.
        if (Scenes.Contains(scene))
        {
            completedScenes.Add(scene);
        }

        if (Scenes.Count == completedScenes.Count)
        {
            OnCompleted();
            SceneManager.EndOfScene -= EndOfScene;
        }
    }

    public void OnCompleted(bool skipped = false)
    {
        // Completion runs once per time slot: if the stamp already equals the current key, such as
        // "Morning August 1", nothing happens.
        if (dateCompleted == GameManager.GameData.DateData.GetDate())
        {
            return;
        }

        completed = true;

        // An action such as Repeatable may clear completed and the stamp, but the stamp is written
        // again below, so a reset story still won't complete twice in the same slot.
        OnComplete.ForEach(r => r.OnComplete(this, skipped));

        dateCompleted = GameManager.GameData.DateData.GetDate();
    }

    public void SetComplete(bool state) => completed = state;

    public void CheckOnCompleted() => OnComplete.ForEach(c => c.CheckRequirements(this)); // Used to to check Repeatable requirements.

    public bool RequirementsMet()
    {
        GameData gameData = GameManager.GameData;

        // In greater mode, corruption must be at least the requirement; otherwise it must be
        // strictly below it. A requirement of 1.5 with corruption 1.75 passes only in greater
        // mode.
        if (CorruptionIsGreater)
        {
            if (CorruptionRequirement > gameData.Corruption)
                return false;
        }
        else
        {
            if (CorruptionRequirement <= gameData.Corruption)
                return false;
        }

        // The stress test follows the same rule as the corruption test above.
        if (StressIsGreater)
        {
            if (StressRequirement > gameData.Stress)
                return false;
        }
        else
        {
            if (StressRequirement <= gameData.Stress)
                return false;
        }

        foreach (Skill rSkill in SkillRequirements)
        {
            Skill skill = gameData.Skills.Find(s => s.SkillType == rSkill.SkillType); // Get skill with matching type.

            if (rSkill.Level > skill.Level) // Needed Level is less then level.
                return false;
        }

        foreach (string requirement in StoryRequirements)
        {
            // Earlier stories are found by name within this story's own arc.
            if (!GetStoryByName(requirement).completed)
                return false;
        }

        return true;
    }

    public bool RequirementsMet(GameState state)
    {
        GameData gameData = GameManager.GameData;
        Location location = GameStateConverter(state);

        // None on a trigger matches anything. States without a case map to Location.None, so in
        // those states only stories with no location trigger pass.
        if (LocationTrigger != Location.None && LocationTrigger != location)
            return false;

        if (TimeOfDayTrigger != TimeOfDay.None && TimeOfDayTrigger != gameData.DateData.TimeOfDay)
            return false;

        if (WeekDayTrigger != WeekDays.None && WeekDayTrigger != gameData.DateData.WeekDay)
            return false;

        return RequirementsMet();
    }

    private Story GetStoryByName(string name) => storyArc.Stories.Find(s => s.Name == name);

    private Location GameStateConverter(GameState state) => state switch
    {
        GameState.Map => Location.Map,
        GameState.Office => Location.Office,
        GameState.MistressOffice => Location.MistressOffice,
        GameState.DressingRoom => Location.DressingRoom,
        _ => Location.None
    };

    /// <summary>
    ///  If it is repeatable reset the story. 
    /// </summary>
    public void Reset()
    {
        completed = false;
        dateCompleted = string.Empty;
    }

    // Checks if stories share the same name.  Used to test if story is within a list.
    public bool Equals(Story other)
    {
        // Equality compares only Name, so two different stories with the same name count as equal
        // in list searches.
        if (other.Name == Name)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Used to save this story.
    /// </summary>
    public StoryData GetStoryData()
    {
        // Only the name, the completed flag and the time-slot stamp are saved.
        return new StoryData
        {
            Name = this.Name,
            Completed = completed,
            DateCompleted = dateCompleted
        };
    }

    /// <summary>
    /// Used to load this story.
    /// </summary>
    /// <param name="data"></param>
    public void SetStoryData(StoryData data)
    {
        completed = data.Completed;
        dateCompleted = data.DateCompleted;
    }
}
