using System;

public partial class ChangeResponsiveBool
{
    [NonSerialized]
    private bool desiredValue;

    [NonSerialized]
    private bool hasDesiredValue;

    /// <summary>
    /// The value asked for and not yet confirmed (a request sent to the master client); reads as
    /// the current value while nothing is asked for.
    /// </summary>
    public bool DesiredValue
    {
        get => hasDesiredValue && desiredValue != currentValue ? desiredValue : currentValue;
        set
        {
            desiredValue = value;
            hasDesiredValue = true;
        }
    }

    /// <summary>
    /// Whether a change to <paramref name="newValue"/> is asked for and still waiting.
    /// </summary>
    public bool WillChangeTo(bool newValue)
    {
        return hasDesiredValue && desiredValue == newValue && currentValue != newValue;
    }
}
