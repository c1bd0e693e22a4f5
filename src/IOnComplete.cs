/// <summary>
/// A handler a story runs when it completes, and that may check its requirements first.
/// </summary>
public interface IOnComplete
{
    void CheckRequirements(Story story);

    void OnComplete(Story story, bool skipped);
}
