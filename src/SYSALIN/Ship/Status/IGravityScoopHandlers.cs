using System;

namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// A ship status that tells when the ship's gravity scoop fills up or hands back a salvaged
    /// item.
    /// </summary>
    public interface IGravityScoopHandlers
    {
        event Action ScoopFull;
        event Action UnloadedSalvageItem;
    }
}
