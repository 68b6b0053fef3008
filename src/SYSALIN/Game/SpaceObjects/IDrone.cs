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
    public interface IDrone : ISpaceCraft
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
    }
}
