using System;

/// <summary>
/// The kinds of settings a device performance tier holds beside its quality levels.
/// </summary>
[Serializable]
public abstract class DevicePerformanceTierBase
{
    /// <summary>
    /// The screen defaults of a tier: MaxRefreshRate -1 means vsync, TargetFramerate is the index
    /// of the frame rate limit option.
    /// </summary>
    [Serializable]
    public class ScreenSettings
    {
        public int MaxRefreshRate = -1;
        public int TargetFramerate;
    }
}
