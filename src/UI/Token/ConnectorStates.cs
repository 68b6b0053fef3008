/*
 * Byte flags for connector directions; UPDOWN combines UP and Down, which is 16 plus 1, so 17.
 */
using System;

namespace UI.Token
{
    [Flags]
    public enum ConnectorStates : byte
    {
        Down = 1 << 0,
        DownLong = 1 << 1,
        DownLeft = 1 << 2,
        DownRight = 1 << 3,
        NONE = 0,
        UP = 1 << 4,
        UPDOWN = UP | Down
    }
}
