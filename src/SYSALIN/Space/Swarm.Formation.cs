using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The swarm as its controller drives it: its spawn state, its drones made from a prefab,
    /// and the swarm's frame for steering them.
    /// </summary>
    public partial class Swarm
    {
        /// <summary>
        /// Queued for spawning until the controller has built the drones.
        /// </summary>
        [System.NonSerialized] public NpcState State = NpcState.SpawnQueued;

        /// <summary>
        /// How the swarm picks what to go after.
        /// </summary>
        public TargetSelector TargetSelector { get; set; }

        /// <summary>
        /// The drones lost since the swarm last regrouped, and the latest of them.
        /// </summary>
        public readonly DroneSet Droneset = new DroneSet();

        [System.NonSerialized] public Drone LastDrone;

        public Quaternion Rotation => transform.rotation;

        /// <summary>
        /// The factor drone speeds are scaled by for the swarm's size.
        /// </summary>
        public float FrameOffsetWillBeDeprecated => _unityScaleCompensation > 0f ? _unityScaleCompensation : 1f;

        /// <summary>
        /// Makes one drone from <paramref name="prefab"/> inside the swarm, flying at
        /// <paramref name="speed"/>, and adds it to the swarm's drones.
        /// </summary>
        public IOrbitObject MakeElement(AbstractCloneStarObject prefab, float speed)
        {
            if (prefab == null) return null;
            var instance = Instantiate(prefab, transform.position, transform.rotation, transform);
            var drone = instance != null ? instance.GetComponent<Drone>() : null;
            if (drone == null) return instance as IOrbitObject;
            drone.ParentSwarm = this;
            drone.TargetSpeed = speed;
            drone.OnDestroyed += OnDroneDestroyed;
            _activeDrones.Add(drone);
            DroneAdded?.Invoke(drone);
            return drone;
        }

        /// <summary>
        /// Remembers a lost drone until the swarm regroups.
        /// </summary>
        public void OnDroneDestroyed(OrbitObject destroyed)
        {
            if (!(destroyed is Drone drone)) return;
            _activeDrones.Remove(drone);
            Droneset.Add(drone);
            LastDrone = drone;
        }

        /// <summary>
        /// The heading to <paramref name="relativePosition"/> in degrees: x the yaw, y the pitch.
        /// </summary>
        public Vector3 Oriented(Vector3 relativePosition)
        {
            if (relativePosition.sqrMagnitude < Mathf.Epsilon) return Vector3.zero;
            var direction = relativePosition.normalized;
            var yaw = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
            var pitch = -Mathf.Asin(Mathf.Clamp(direction.y, -1f, 1f)) * Mathf.Rad2Deg;
            return new Vector3(yaw, pitch, 0f);
        }

        /// <summary>
        /// <paramref name="worldPosition"/> in the swarm's own frame.
        /// </summary>
        public Vector3 Port(Vector3 worldPosition)
        {
            return transform.InverseTransformPoint(worldPosition);
        }
    }
}
