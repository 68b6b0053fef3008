using System;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// A slot of a ship and the kind of object it holds; kinds combine to pick several slots.
    /// </summary>
    [Serializable]
    public class ShipSlot
    {
        [Flags]
        public enum SlotType
        {
            None = 0,
            LassoGun = 1 << 0,
            LongGun = 1 << 1,
            Launcher = 1 << 2,
            Booster = 1 << 3,
        }

        public SlotType Type;

        /// <summary>
        /// True when the slot's kind is among the kinds given.
        /// </summary>
        public bool IsOneOf(SlotType types)
        {
            return (Type & types) != 0;
        }
    }
}
