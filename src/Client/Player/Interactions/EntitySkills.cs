using System;

namespace Client.Player.Interactions
{
    /// <summary>
    /// Skills an entity (a module or a ship) grants; flags, so several can be combined.
    /// </summary>
    [Flags]
    public enum EntitySkills
    {
        None = 0,
        CoolantConductionBuff = 1 << 0
    }
}
