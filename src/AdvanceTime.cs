public class AdvanceTime : IOnComplete
{
    public DoOnComplete OnCompleted;
    public int TimesToAdvance;

    public void CheckRequirements(Story story)
    {
    }

    /// <summary>
    /// Advances the time of day as many times as set in TimesToAdvance.
    /// </summary>
    public void OnComplete(Story story, bool skipped)
    {
        // Skip allows advancing for skipped stories and Complete for played ones; with neither
        // flag set, time never advances.
        if (!OnCompleted.HasFlag(DoOnComplete.Skip) & skipped) // If skip false and skipped then exit.
            return;

        if (!OnCompleted.HasFlag(DoOnComplete.Complete) && !skipped)  // If complete false and not skipped then exit.
            return;

        // Each step also saves; a zero or negative count does nothing.
        for (int i = 0; i < TimesToAdvance; i++) // Advances mulitple times if this number is greater than one.
        {
            GameManager.AdvanceTime();
        }
    }
}
