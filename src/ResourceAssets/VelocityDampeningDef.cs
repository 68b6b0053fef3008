using System;

namespace ResourceAssets
{
    /// <summary>
    /// How a ship's velocity is damped, as a ship loadout defines it.
    /// </summary>
    [Serializable]
    public class VelocityDampeningDef
    {
    }
}
