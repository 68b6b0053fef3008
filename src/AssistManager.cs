using System;

/// <summary>
/// Tells the assists (aim and control helps) to update, with the time it happened.
/// </summary>
public static class AssistManager
{
    /// <summary>
    /// Raised with the time when the assists must update.
    /// </summary>
    public static event Action<float> OnUpdateAssists;

    /// <summary>
    /// The time of the last update request.
    /// </summary>
    public static float LastUpdateTime { get; private set; }

    public static void InvokeUpdateAssists(float time)
    {
        LastUpdateTime = time;
        OnUpdateAssists?.Invoke(time);
    }
}
