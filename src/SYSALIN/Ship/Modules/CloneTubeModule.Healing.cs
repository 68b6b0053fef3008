using System;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The medbay's healing figures and the state its clone tubes share over the network.
    /// </summary>
    public partial class CloneTubeModule
    {
        /// <summary>
        /// When set, a tube's occupant is removed once the players' physical ship is destroyed.
        /// </summary>
        public bool RemoveIfPlayerPhysicalShipDestroyed;

        /// <summary>
        /// Seconds between two healing steps.
        /// </summary>
        public float BaseHealSpeed = 1f;

        /// <summary>
        /// The module's durability, its synced resource units and ranges, and its healing boost
        /// and consumption, as the tubes send them.
        /// </summary>
        [NonSerialized] public float ModuleDurability;
        [NonSerialized] public int _units;
        [NonSerialized] public int _rangesMet;
        [NonSerialized] public float _maxDamageableIntegrity;
        [NonSerialized] public float _currentHealingBoost;
        [NonSerialized] public float _currentConsumptionPercentage;

        /// <summary>
        /// Biomass the module holds for healing.
        /// </summary>
        public int _biomassAmount;

        /// <summary>
        /// This module's id for this run, which players keep to find their tube again.
        /// </summary>
        public Guid RuntimeID { get; } = Guid.NewGuid();

        /// <summary>
        /// Hit points healed per second: the regeneration speed raised by the healing boost.
        /// </summary>
        public float HealingSpeedPerSecond => (RegenSpeed != null ? RegenSpeed.Value : 0f) * (1f + _currentHealingBoost);

        /// <summary>
        /// Hit points (and their cost) per healing step.
        /// </summary>
        public float HealingSpeedPerTick => HealingSpeedPerSecond * Mathf.Max(BaseHealSpeed, 0f);
    }
}
