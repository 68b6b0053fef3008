using System;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// What part of the local player's state changed when it is told through OnUpdated.
    /// </summary>
    [Flags]
    public enum UpdateFlags
    {
        None = 0,
        InteractionMode = 1 << 0,
        Inventory = 1 << 1,
        Oxygen = 1 << 2,
    }
}
