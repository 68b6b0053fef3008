/*
 * Byte flags on bits 1 to 5 (values 2 to 32); value 0 has no name.
 */
using System;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    [Flags]
    public enum MissionResultFlags : byte
    {
        Accepted = 1 << 1,
        Cancelled = 1 << 2,
        Completed = 1 << 3,
        Failed = 1 << 4,
        OutOfBounds = 1 << 5,
    }
}
