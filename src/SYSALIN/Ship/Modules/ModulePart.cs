using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The part of the ship a module controls: the carrier of the carryable sockets built into the
    /// module and the zone the part stands in.
    /// </summary>
    public class ModulePart
    {
        public ModulePart(CellModule module)
        {
            Module = module;
            Carrier = new ModulePartCarrier(module);
        }

        public CellModule Module { get; }

        public ModulePartCarrier Carrier { get; }

        /// <summary>
        /// The zone of the ship the module stands in; null outside one.
        /// </summary>
        public CellZone Parent => Module != null ? Module.GetComponentInParent<CellZone>() : null;
    }

    /// <summary>
    /// The carryable sockets of a module's part, in their order under the module, and the
    /// controller that drives the part.
    /// </summary>
    public class ModulePartCarrier
    {
        private readonly CellModule _module;

        public ModulePartCarrier(CellModule module)
        {
            _module = module;
        }

        /// <summary>
        /// The module's own sockets (those of its socket provider); without a provider, the
        /// sockets under the module.
        /// </summary>
        public List<CarryablesSocket> CarryableSockets
        {
            get
            {
                if (_module == null)
                {
                    return new List<CarryablesSocket>();
                }
                if (_module.SocketProvider != null && _module.CarryablesSockets != null)
                {
                    return _module.CarryablesSockets;
                }
                return new List<CarryablesSocket>(_module.GetComponentsInChildren<CarryablesSocket>(true));
            }
        }

        private MonoBehaviour _controller;

        /// <summary>
        /// The controller that drives the part: the one set, else the legacy controller above the
        /// module; null when there is none.
        /// </summary>
        public MonoBehaviour Controller
        {
            get => _controller != null ? _controller : (_module != null ? _module.GetComponentInParent<LegacyController>() : null);
            set => _controller = value;
        }
    }
}
