using System;
using SYSALIN.Objects;

namespace SYSALIN.Ship.Hull
{
    public partial class CarryablesSocket
    {
        /// <summary>
        /// Calls back with each carryable the socket takes in.
        /// </summary>
        public void AddPayloadCallback(Action<CarryableObject> callback)
        {
            if (callback == null)
            {
                return;
            }

            OnAcquireCarryable += (carrier, carryable, previousCarrier) => callback(carryable);
        }
    }
}
