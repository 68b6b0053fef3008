using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace Gameplay.Carryables
{
    /// <summary>
    /// Keeps the carryable sockets under it by their object names, so a socket such as
    /// "HomunculusSocket" can be found by name.
    /// </summary>
    public partial class CarryablePayloadManager : MonoBehaviour
    {
        public readonly Dictionary<string, ICarryablesSocket> _carryablesSockets = new Dictionary<string, ICarryablesSocket>();

        public void Awake()
        {
            _carryablesSockets.Clear();
            foreach (var socket in GetComponentsInChildren<CarryablesSocket>(true))
            {
                _carryablesSockets[socket.name] = socket;
            }
        }
    }
}
