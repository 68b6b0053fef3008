using System;

namespace Gameplay.Carryables
{
    /// <summary>
    /// Which ways carryables may pass through a socket: in, out, or both.
    /// </summary>
    [Serializable]
    [Flags]
    public enum DockInputOutputRouteFlags : byte
    {
        None = 0,
        AllowInserting = 1 << 0,
        AllowRetrieving = 1 << 1,
    }
}
