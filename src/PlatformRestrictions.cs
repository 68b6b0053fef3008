using System;

/// <summary>
/// What the UI may show on the platform the player is using now, told apart by the current
/// input device: PC for keyboard and mouse, else the console family of the gamepad.
/// </summary>
public class PlatformRestrictions
{
    private static readonly PlatformRestrictions s_Instance = new PlatformRestrictions();

    private PlatformRestriction _last;

    public event Action EventOnPlatformRestrictionsUpdated;

    public static PlatformRestrictions Get() => s_Instance;

    public static PlatformRestriction Restrictions
    {
        get
        {
            switch (OS.InputState.GetCurrentDevice())
            {
                case GameInputDevices.PlayStation:
                    return PlatformRestriction.PlayStation;
                case GameInputDevices.Xbox:
                    return PlatformRestriction.Xbox;
                case GameInputDevices.Switch:
                    return PlatformRestriction.Switch;
                default:
                    return PlatformRestriction.PC;
            }
        }
    }

    public static bool IsPlaystation() => Restrictions == PlatformRestriction.PlayStation;

    /// <summary>
    /// Reads the restrictions again and tells the listeners when they changed.
    /// </summary>
    public void Refresh()
    {
        var now = Restrictions;
        if (now == _last)
            return;
        _last = now;
        EventOnPlatformRestrictionsUpdated?.Invoke();
    }
}

/// <summary>
/// The platform families the UI tells apart.
/// </summary>
public enum PlatformRestriction
{
    PC,
    PlayStation,
    Xbox,
    Switch,
}
