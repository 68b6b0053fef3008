using System;

namespace SYSALIN.Space
{
    /// <summary>
    /// The crew's overrides on one ship system: switched off by hand, its overload step, and
    /// whether an overload forced it off.
    /// </summary>
    [Serializable]
    public class ShipSystemSettings
    {
        public bool OverrideOfflineState;
        public int OverloadLevel;
        public bool ForceOffline;
    }
}
