using System.Collections.Generic;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace Gameplay.Carryables
{
    /// <summary>
    /// The carrying side of a carryable object: the socket it sits in and the sockets it wraps.
    /// </summary>
    public class Carryable : MonoBehaviour
    {
        /// <summary>
        /// The sockets wrapped around this carryable.
        /// </summary>
        public IEnumerable<WrappedCarryablesSocket> corespondingWrappedCarryablesSockets => GetComponentsInChildren<WrappedCarryablesSocket>(true);

        /// <summary>
        /// The socket the carryable sits in; null while it sits in none.
        /// </summary>
        public CarryablesSocket corespondingCarryablesSocket
        {
            get
            {
                var carryableObject = GetComponent<CarryableObject>();
                return carryableObject != null ? carryableObject.Carrier as CarryablesSocket : null;
            }
        }
    }
}
