/*
 * Makes a story repeatable: a failed requirement check marks it completed, a passed check marks it
 * incomplete, and completing it resets it.
 */
using System;

[Serializable]
public class Repeatable : IOnComplete
{
    public void CheckRequirements(Story story)
    {
        if (!story.RequirementsMet())
        {
            story.SetComplete(true);
        }
        else
        {
            story.SetComplete(false);
        }
    }

    public void OnComplete(Story story, bool skipped)
    {
        story.Reset();
    }
}
