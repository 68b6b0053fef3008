using System;
using SYSALIN.Space;

namespace SYSALIN.Client.Quests.SectorTwists
{
    /// <summary>
    /// The game event a twist runs for: the ship it belongs to and the seed its random effects
    /// draw from.
    /// </summary>
    [Serializable]
    public class SectorTwistGameEvent
    {
        public OrbitObject Owner;
        public long Seed;
    }

    public abstract partial class SectorTwist
    {
        /// <summary>
        /// The event this twist runs for; null until one is set.
        /// </summary>
        public SectorTwistGameEvent OrbitGameEvent;
    }
}
