/*
 * Keeps the set of reasons the menus are off; they count as disabled while any reason is held, and
 * MenusDisabledChanged fires only when that state flips.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Switches the menus off for a reason, and on again when no reason stands.
/// </summary>
public static class MenuDisabler
{
    public enum DisableReason
    {
        Multiplayer
    }

    /// <summary>
    /// A set, so disabling twice for one reason holds it once and one EnableAll releases it.
    /// </summary>
    private static readonly HashSet<DisableReason> s_reasons = new HashSet<DisableReason>();

    public static bool MenusDisabled => s_reasons.Count > 0;

    public static event Action<bool> MenusDisabledChanged;

    public static void DisableAll(DisableReason reason)
    {
        bool before = MenusDisabled;
        s_reasons.Add(reason);
        if (!before)
        {
            MenusDisabledChanged?.Invoke(true);
        }
    }

    public static void EnableAll(DisableReason reason)
    {
        // An unheld reason removes nothing and raises no event.
        if (s_reasons.Remove(reason) && !MenusDisabled)
        {
            MenusDisabledChanged?.Invoke(false);
        }
    }
}
