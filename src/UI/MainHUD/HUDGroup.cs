using System;

namespace UI.MainHUD
{
    /// <summary>
    /// Groups of HUD elements a HUD state shows; a state may show several.
    /// </summary>
    [Flags]
    public enum HUDGroup
    {
        None = 0,
        Docking = 1 << 0,
        DialogueHUD = 1 << 1
    }
}
