using System;

namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// The sides objects in space belong to; an object's hostile targets combine several.
    /// </summary>
    [Flags]
    public enum AlignmentGroup
    {
        None = 0,
        PlayerShips = 1 << 0,
        Enemies = 1 << 1,
        Neutral = 1 << 2,
        Wildlife = 1 << 3,
    }
}
