using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player as a character simulated on a moving space platform: its physics scene and
    /// transform, its up direction, its velocity and colliders, and handing it between its own
    /// locomotion and the platform's simulation.
    /// </summary>
    public partial class Player
    {
        public Vector3 up = Vector3.up;
        public readonly List<Vector3> _additiveForces = new List<Vector3>();

        public PhysicsScene CollisionPhysicsScene => CurrentSimulationScene;

        public Transform PhysicsTransform => simulationRigidbody != null ? simulationRigidbody.transform : transform;

        public Vector3 Up
        {
            get => up;
            set => up = value;
        }

        /// <summary>
        /// The character's own locomotion runs the simulation while no platform simulates it.
        /// </summary>
        public bool RunCoreSimulation => !IsCurrentlyInSimulation;

        public Vector3 WorldSpaceVelocity
        {
            get
            {
                if (IsCurrentlyInSimulation && simulationRigidbody != null)
                {
                    return simulationRigidbody.velocity;
                }
                var body = Locomotion != null ? MainRigidbody : null;
                return body != null ? body.velocity : Vector3.zero;
            }
        }

        public Collider[] ActiveColliders => (ownedColliders ?? new Collider[0]).Where(c => c != null && c.enabled).ToArray();

        public Rigidbody CharacterSimulationRigidbody => simulationRigidbody;

        public GameObject Anchor => transform.root.gameObject;

        /// <summary>
        /// Adds a force to apply at the next fixed step of the simulation.
        /// </summary>
        public void AddAdditiveForce(Vector3 force)
        {
            _additiveForces.Add(force);
        }

        /// <summary>
        /// While simulated, the character follows its simulated body.
        /// </summary>
        public void UpdateMotion()
        {
            if (IsCurrentlyInSimulation && simulationRigidbody != null)
            {
                transform.rotation = simulationRigidbody.rotation;
            }
        }

        /// <summary>
        /// Applies the forces gathered since the last fixed step, then clears them; a skipped
        /// frame keeps them for the next one.
        /// </summary>
        public void ProcessFixedAdditiveForces()
        {
            if (skipSimulationFrame || simulationRigidbody == null)
            {
                return;
            }
            foreach (var force in _additiveForces)
            {
                simulationRigidbody.AddForce(force, ForceMode.VelocityChange);
            }
            _additiveForces.Clear();
        }

        /// <summary>
        /// Puts the character where its simulated body is.
        /// </summary>
        public void ApplyPosition()
        {
            if (simulationRigidbody != null)
            {
                transform.position = simulationRigidbody.position;
            }
        }

        public void SetLocalPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            transform.localPosition = position;
            transform.localRotation = rotation;
        }

        /// <summary>
        /// Hands the character to the platform simulation (true) or back to its own locomotion
        /// (false).
        /// </summary>
        public void ReplaceController(bool useSimulationController)
        {
            IsCurrentlyInSimulation = useSimulationController;
            if (Locomotion != null)
            {
                Locomotion.enabled = !useSimulationController;
            }
        }
    }
}
