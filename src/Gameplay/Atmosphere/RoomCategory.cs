using System;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// What a room is for its alarms: whether it holds breathable air, and whether its air is the
    /// hull's (a breach of the hull loses it).
    /// </summary>
    [Flags]
    public enum RoomCategory
    {
        None = 0,
        Pressurized = 1,
        HullAtmosphere = 2
    }
}
