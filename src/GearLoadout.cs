using System;

/// <summary>
/// The player's gear: announces when the magnetic boots are switched on or off.
/// </summary>
public static class GearLoadout
{
    public static event Action<bool> ToggleMagBoots;

    public static bool MagBootsActive { get; private set; }

    public static void SetMagBoots(bool active)
    {
        MagBootsActive = active;
        ToggleMagBoots?.Invoke(active);
    }
}
