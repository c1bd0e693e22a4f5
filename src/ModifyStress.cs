/// <summary>
/// Applies Stress through GameData when a story completes, skipped or not. A non-empty Message is
/// formatted with the amount as {0}; otherwise GameData picks its default notice.
/// </summary>
public class ModifyStress : IOnComplete
{
    public float Stress;
    public string Message = "";

    public void CheckRequirements(Story story)
    {
    }

    public void OnComplete(Story story, bool skipped)
    {
        string message = Message; // Custom message or default.

        if (message != string.Empty)
        {
            message = string.Format(message, Stress);
        }

        GameManager.GameData.ModifyStress(Stress, message);
    }
}
