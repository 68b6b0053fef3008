using System;
using Gameplay.Carryables;
using SYSALIN.Objects;

namespace SYSALIN.Ship.Hull
{
    public partial class CarryablesSocket
    {
        /// <summary>
        /// Told of each carryable the socket takes, with the carrier it came from.
        /// </summary>
        public event Action<ICarrier, CarryableObject, ICarrier> carryableAddedListeners
        {
            add => OnAcquireCarryable += value;
            remove => OnAcquireCarryable -= value;
        }
    }
}
