using UnityEngine;

/// <summary>
/// A resolution that the player chose and that stands over the one the game would pick itself;
/// set when changed screen settings are applied, cleared otherwise.
/// </summary>
public class ResolutionOverrider
{
    public static readonly ResolutionOverrider cache = new ResolutionOverrider();

    public bool IsOverriding { get; private set; }
    public int Width { get; private set; }
    public int Height { get; private set; }
    public FullScreenMode Mode { get; private set; }
    public float RefreshRate { get; private set; }

    public void OverrideResolution(int width, int height, FullScreenMode mode, float refreshRate)
    {
        IsOverriding = true;
        Width = width;
        Height = height;
        Mode = mode;
        RefreshRate = refreshRate;
        Screen.SetResolution(width, height, mode);
    }

    public void DisableResolutionOverride()
    {
        IsOverriding = false;
    }
}
