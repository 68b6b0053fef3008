/// <summary>
/// Default is value 0, so a new or unset task shows as Default.
/// </summary>
public enum TaskVisualState
{
    Default,
    Completed,
    Claimed,

    /// <summary>A task not yet completed: the Default look.</summary>
    Uncompleted = Default
}
