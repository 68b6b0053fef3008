using UnityEngine;

/// <summary>
/// Timing shown beside debug text: the time since the game started.
/// </summary>
public static class DebugLogTextAlt
{
    /// <summary>
    /// The running time.
    /// </summary>
    public class Timing
    {
        public float totalMilliSeconds => Time.realtimeSinceStartup * 1000f;
    }

    public static readonly Timing timing = new Timing();
}
