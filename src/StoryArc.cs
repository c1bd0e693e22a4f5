/*
 * Holds an asset-defined list of stories, picks the ones that may play in a game state, and saves
 * or restores their completion. GetStoryArcData writes completed stories as a type-prefixed JSON
 * string. StoryArcData.Load later finds the arc by asset name through StoryManager and hands each
 * entry back to the story with the same name.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StoryData
{
    public string Name;
    public bool Completed;
    public string DateCompleted;

    public StoryData()
    {
    }
}

[CreateAssetMenu(fileName = "New Story Arc", menuName = "Trainer/Create New Story Arc")]
public class StoryArc : ScriptableObject
{
    public List<Story> Stories;

    public List<Story> GetValid(GameState state)
    {
        // Each story's completion check runs first, so the filter below sees current Completed
        // flags.
        Stories.ForEach(s => s.CheckOnCompleted());
        List<Story> result = Stories.Where(s => !s.Completed).ToList().Where(s => s.RequirementsMet(state)).ToList();
        // During dialog, only stories marked to play in dialog stay eligible.
        if (state == GameState.Dialog)
            result = result.Where(s => s.PlayDuringDialog).ToList();
        return result;
    }

    public void SetCompleteStory(Story story)
    {
        story.OnCompleted(true);
    }

    public void AddStory()
    {
        Stories.Add(new Story(this));
    }

    public void Reset()
    {
        try
        {
            Stories.ForEach(s => s.Reset());
        }
        catch
        {
        }
    }

    public string GetStoryArcData()
    {
        StoryArcData storyArcData = new StoryArcData(name);
        foreach (Story story in Stories)
            if (story.DateCompleted != string.Empty)
                storyArcData.StoryData.Add(story.GetStoryData());

        return $"{typeof(StoryArcData).AssemblyQualifiedName}|{JsonUtility.ToJson(storyArcData)}";
    }

    public void SetStoryArcData(StoryArcData data)
    {
        foreach (StoryData storyData in data.StoryData)
            Stories.Find(s => s.Name == storyData.Name).SetStoryData(storyData);
    }
}

[Serializable]
public class StoryArcData : ILoadable
{
    public string Name;
    public List<StoryData> StoryData = new List<StoryData>();

    public StoryArcData(string name)
    {
        this.Name = name;
    }

    public void Load()
    {
        StoryManager.StoryArcs.Find(sa => sa.name == Name).SetStoryArcData(this);
    }
}
