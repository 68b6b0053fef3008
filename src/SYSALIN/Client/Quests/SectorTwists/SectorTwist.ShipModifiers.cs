using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Client.Quests.SectorTwists
{
    /// <summary>
    /// The ship values a twist's stat mods may target, and the title and description it shows as
    /// a modifier source.
    /// </summary>
    public abstract partial class SectorTwist
    {
        [SerializeField] public ShipModifierTarget ShipRoutingModifier;
        [SerializeField] public ShipModifierTarget ShipSpeedModifier;
        [SerializeField] public ShipModifierTarget RepairToolChargeModifier;
        [SerializeField] public ShipModifierTarget RepairToolRangeModifier;

        /// <summary>
        /// The twist info's header; the object's name without one.
        /// </summary>
        public string Title => TwistInfo != null ? TwistInfo.HeaderText : name;

        /// <summary>
        /// The twist info's body; empty without one.
        /// </summary>
        public string Description => TwistInfo != null ? TwistInfo.BodyText : string.Empty;
    }
}
