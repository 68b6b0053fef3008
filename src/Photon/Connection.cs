using System;

/// <summary>
/// How far connecting to the game's services has come, 0 to 1.
/// </summary>
public static class Connection
{
    public static float Progress { get; private set; }

    public static event Action<float> OnProgressChanged;

    public static void UpdateConnectionProgress(float progress)
    {
        Progress = Math.Max(0f, Math.Min(1f, progress));
        OnProgressChanged?.Invoke(Progress);
    }
}
