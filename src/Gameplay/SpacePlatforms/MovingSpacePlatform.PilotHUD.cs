using Gameplay.Carryables;
using Gameplay.Utilities;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// What the pilot's HUD reads of the platform it flies: its payloads, hull points and movement
    /// shield, its velocity in its own axes, whether it is in the void and whether it has power.
    /// </summary>
    public partial class MovingSpacePlatform
    {
        /// <summary>The manager of the payloads this platform carries.</summary>
        public CarryablePayloadManager payloadManager;

        [System.NonSerialized]
        public ModifiableFloat _hullPoints;

        /// <summary>
        /// The platform's hull points: what was set, else the hit points of the orbit object the
        /// platform is part of; null while there is none.
        /// </summary>
        public ModifiableFloat hullPoints
        {
            get
            {
                if (_hullPoints == null)
                {
                    var body = GetComponentInParent<SYSALIN.Space.OrbitObject>();
                    if (body != null)
                    {
                        _hullPoints = body.MaxHitPoints;
                    }
                }
                return _hullPoints;
            }
            set => _hullPoints = value;
        }

        /// <summary>The shield the platform carries while it flies; none when unset.</summary>
        public MovementShield movementShield;

        /// <summary>The platform's velocity along its own axes; zero when not measured.</summary>
        [System.NonSerialized]
        public Vector3 localVelocity;

        /// <summary>
        /// Per-axis scale from the platform's local axes to world axes, as last cached; zero until
        /// the platform has been placed.
        /// </summary>
        [System.NonSerialized]
        public Vector3 cachedLocalToGlobal;

        /// <summary>Whether the platform is in the void; its listeners hear each change.</summary>
        [System.NonSerialized]
        public EventVariable<bool> isInVoid = new EventVariable<bool>(false);

        /// <summary>Whether the platform has power; on unless switched off.</summary>
        public bool powered = true;

        /// <summary>Whether the platform has power.</summary>
        public bool IsPowered() => powered;
    }
}
