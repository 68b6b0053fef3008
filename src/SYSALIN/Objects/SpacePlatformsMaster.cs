using System.Collections.Generic;
using Gameplay.SpacePlatforms;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// Keeps track of the space platforms: which one the local crew stands on, which platform
    /// holds a point, and which moving platform each carryable rides.
    /// </summary>
    public class SpacePlatformsMaster
    {
        public static readonly SpacePlatformsMaster instance = new SpacePlatformsMaster();

        /// <summary>
        /// The platform the local crew is on.
        /// </summary>
        public SpacePlatform CurrentPlatform { get; set; }

        public readonly Dictionary<CarryableObject, MovingSpacePlatform> CarryablePlatforms = new Dictionary<CarryableObject, MovingSpacePlatform>();

        /// <summary>
        /// The platform whose colliders hold <paramref name="point"/>; else the platform of
        /// <paramref name="ship"/>; else the current one.
        /// </summary>
        public SpacePlatform FindPlatformContainingPoint(Vector3 point, PlayerControlledShip ship)
        {
            foreach (var platform in UnityEngine.Object.FindObjectsOfType<SpacePlatform>())
            {
                foreach (var collider in platform.GetComponentsInChildren<Collider>())
                {
                    if (collider.bounds.Contains(point)) return platform;
                }
            }
            var shipPlatform = ship != null ? ship.GetComponentInChildren<SpacePlatform>() : null;
            return shipPlatform != null ? shipPlatform : CurrentPlatform;
        }

        /// <summary>
        /// Notes that <paramref name="carryable"/> rides <paramref name="platform"/>, and lists it
        /// on the platform.
        /// </summary>
        public void RegisterCarryableOnPlatform(CarryableObject carryable, MovingSpacePlatform platform)
        {
            if (carryable == null || platform == null) return;
            if (CarryablePlatforms.TryGetValue(carryable, out var previous) && previous != platform && previous != null)
            {
                previous.RegisteredCarryables.Remove(carryable);
            }
            CarryablePlatforms[carryable] = platform;
            if (!platform.RegisteredCarryables.Contains(carryable))
            {
                platform.RegisteredCarryables.Add(carryable);
            }
        }
    }
}
