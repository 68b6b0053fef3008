using UnityEngine;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;

namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// Drone that flies as part of a swarm.
    /// </summary>
    public partial interface IDrone : ISpaceCraft
    {
        float TargetSpeed { get; set; }
        float CurrentSpeed { get; set; }
        /// <summary>
        /// The swarm that owns this drone.
        /// </summary>
        Swarm ParentSwarm { get; set; }
        Vector3 RandomTargetPosition { get; set; }
        float SpVelocity { get; set; }
        /// <summary>
        /// Read-only physics body for the drone.
        /// </summary>
        Rigidbody Rigidbody { get; }
        EVAShootingController EvaShootingController { get; set; }

        Transform transform => this is Component component ? component.transform : null;

        /// <summary>
        /// The drone as a spacecraft.
        /// </summary>
        SpaceCraft SpaceCraft => this as SpaceCraft;

        /// <summary>
        /// Where the drone sits in its swarm: its position seen from the swarm.
        /// </summary>
        Vector3 SwarmPosition => ParentSwarm != null ? ParentSwarm.transform.InverseTransformPoint(Position) : Vector3.zero;

        /// <summary>
        /// Sends the drone after the player ship: the ship's position becomes its target.
        /// </summary>
        void InterceptPlayer(PlayerControlledShip ship)
        {
            if (ship != null)
            {
                RandomTargetPosition = ship.Position;
            }
        }

        /// <summary>
        /// The point, relative to the swarm's root, the drone steers toward while intercepting.
        /// </summary>
        Vector3 node
        {
            get => DroneNodes.Get(this);
            set => DroneNodes.Set(this, value);
        }
    }
}
