using UnityEngine;

/// <summary>
/// Enables the night market map hotspot and its sound only while the time of day is Night.
/// </summary>
public class BlackMarketMapToggle : MonoBehaviour
{
    public MapTriggerComponent MapTriggerComponent;
    public SoundDriverComponent SoundDriverComponent;

    private void Start()
    {
        // Later date changes are followed through this event; OnEnable covers the state at
        // activation.
        GameManager.GameData.OnDateChanged += this.OnDateTimeChanged;
    }

    private void OnDestroy()
    {
        GameManager.GameData.OnDateChanged -= this.OnDateTimeChanged;
    }

    /// <summary>
    /// Checks the Game Data for the the TimeOfDay to be at night and sets the MapTriggerComponent to enabled
    /// otherwise disables the comonent.
    /// </summary>
    /// <param name="dateData"></param>
    private void OnDateTimeChanged(DateData dateData)
    {
        if (dateData.TimeOfDay == TimeOfDay.Night)
        {
            this.SetEnabled(true);
        }
        else
        {
            this.SetEnabled(false);
        }
    }

    /// <summary>
    /// Is Enabled is run first. This will navigate the flow much easier
    /// we are doing this so that the Start component runs where all the component initializations are done.
    /// </summary>
    private void OnEnable()
    {
        // Applies the current time at once so the hotspot is right even before any date change.
        this.OnDateTimeChanged(GameManager.GameData.DateData);
    }

    /// <summary>
    /// Sets locically whether these components are enabled
    /// </summary>
    /// <param name="enabled"></param>
    private void SetEnabled(bool enabled)
    {
        this.MapTriggerComponent.enabled = enabled;
        this.SoundDriverComponent.enabled = enabled;
    }
}
