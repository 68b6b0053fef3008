using SYSALIN.Ship.Hull;

namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        /// <summary>
        /// The carryable sockets on the ship, inactive ones too.
        /// </summary>
        public CarryablesSocket[] ItemSlots => GetComponentsInChildren<CarryablesSocket>(true);
    }
}
