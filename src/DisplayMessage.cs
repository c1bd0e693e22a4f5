using System;

public class DisplayMessage : IOnComplete
{
    public string Message;

    public void CheckRequirements(Story story)
    {
    }

    /// <summary>
    /// Uses the VertialNoticeComponent to display a message after the story is complete.
    /// </summary>
    public void OnComplete(Story story, bool skipped)
    {
        // Shown after TextReplacer runs, whether or not the story was skipped.
        VerticalNoticeComponent.Add(Notice.Default(TextReplacer.Replace(Message)));
    }
}
