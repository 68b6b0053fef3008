using System;

/// <summary>
/// Reports game-wide events (a level change) to the listeners outside the game's own code.
/// </summary>
public static class GlobalEventAPIManager
{
    public static event Action OnLevelChanged;

    public static int LevelChangeCount { get; private set; }

    public static void ReportLevelChange()
    {
        LevelChangeCount++;
        OnLevelChanged?.Invoke();
    }
}
