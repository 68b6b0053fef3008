using System;

namespace SYSALIN.Ship
{
    /// <summary>
    /// The kinds of carryable a socket takes; combined as flags.
    /// </summary>
    [Flags]
    public enum CarryableCategory
    {
        None = 0,
        Ammunition = 1 << 0,
        Weapon = 1 << 1
    }
}
