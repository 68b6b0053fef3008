using System;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// How a module may be taken down: whether a shop allows it, and whether, and how much of,
    /// its construction cost comes back.
    /// </summary>
    [Serializable]
    public class DeconstructionRule
    {
        public bool DeconstructionAllowedAtShop = true;
        public bool RecoupsConstructionCost = true;

        /// <summary>
        /// The part of the construction cost returned, from 0 to 1.
        /// </summary>
        public float RecoupRatio = 1f;
    }
}
