using Gameplay.Carryables;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A link binds an attracted carryable to the socket it flies to.
    /// </summary>
    public partial class CarryableAttractorLink
    {
        public CarryableAttractorLink(CarryablesSocket socket, CarryableObject carryable, CarrierCarryableHandler carryableHandler)
        {
            this.socket = socket;
            this.carryable = carryable;
            this.carryableHandler = carryableHandler;
        }
    }
}
