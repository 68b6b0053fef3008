/*
 * Byte-backed objective kinds: Any 0, Main 1, Side 2.
 */
using System;

namespace SYSALIN.Game.Scenarios
{
    [Serializable]
    public enum ObjectiveType : byte
    {
        Any = 0,
        Main = 1,
        Side = 2
    }
}
