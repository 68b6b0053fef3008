using System.Collections.Generic;
using SYSALIN.Client.Ship;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The ship as its pilot modules and missions see it: the steering input, the airlocks and
    /// the parts of the ship that can be seen.
    /// </summary>
    public partial class PlayerControlledShip
    {
        /// <summary>
        /// The pilot's steering input on this ship.
        /// </summary>
        public readonly ShipSteering Steering = new ShipSteering();

        /// <summary>
        /// The hull's temperature, which hits and heat sources shift.
        /// </summary>
        public readonly EventVariable<float> Temperature = new EventVariable<float>();

        /// <summary>
        /// Set while the ship is inside a danger zone.
        /// </summary>
        [System.NonSerialized] public bool InDangerZone;

        /// <summary>
        /// True while the ship is in a sector rather than in the void between them.
        /// </summary>
        public bool InSector => Sector != null;

        /// <summary>
        /// The power the ship's system makes and the power its users draw; 0 without one.
        /// </summary>
        public int AvailablePower => ControlledPowerSystem != null ? ControlledPowerSystem.PowerGenerated() : 0;

        public int UsedPower => ControlledPowerSystem != null ? ControlledPowerSystem.PowerUsed() : 0;

        /// <summary>
        /// Raised whenever the ship's power system refreshes its state.
        /// </summary>
        public event System.Action OnPowerUpdated
        {
            add
            {
                if (ControlledPowerSystem != null) ControlledPowerSystem.OnPowerStateRefresh += value;
            }
            remove
            {
                if (ControlledPowerSystem != null) ControlledPowerSystem.OnPowerStateRefresh -= value;
            }
        }

        /// <summary>
        /// The ship's airlocks.
        /// </summary>
        public IEnumerable<Airlock> Airlocks => GetComponentsInChildren<Airlock>();

        /// <summary>
        /// The parts of the ship that are shown: every active orbit object of its hierarchy,
        /// the ship itself first.
        /// </summary>
        public IEnumerable<OrbitObject> VisibleShipNodes
        {
            get
            {
                foreach (var node in GetComponentsInChildren<OrbitObject>())
                {
                    if (node.IsVisible)
                    {
                        yield return node;
                    }
                }
            }
        }

        /// <summary>
        /// The steering axes a pilot sets: translation, rotation, a third axis and the fine
        /// adjustment.
        /// </summary>
        public class ShipSteering
        {
            public Vector3 Axis;
            public Vector3 Axis2;
            public Vector3 Axis3;
            public Vector3 Precise;

            /// <summary>
            /// True when no axis is set.
            /// </summary>
            public bool SteeringIsZero()
            {
                return Axis == Vector3.zero && Axis2 == Vector3.zero && Axis3 == Vector3.zero && Precise == Vector3.zero;
            }
        }
    }
}
