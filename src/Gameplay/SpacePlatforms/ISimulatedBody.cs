using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// Rigidbody returns the active copy; MainRigidbody stays the original even while simulated.
    /// </summary>
    public interface ISimulatedBody
    {
        /// <summary>
        /// Interested listeners (for example: projectiles).
        /// </summary>
        public ISimulatedCollisionListener[] CollisionListeners { get; set; }

        /// <summary>
        /// Is the body being simulated in a physics scene?
        /// </summary>
        public bool IsBeingSimulated { get; set; }

        /// <summary>
        /// Main <see cref="MovingSpacePlatform"/> of this body.
        /// </summary>
        public MovingSpacePlatform SimulationPlatform { get; set; }

        /// <summary>
        /// <see cref="UnityEngine.PhysicsScene"/> where the body should be simulated.
        /// </summary>
        public PhysicsScene SimulationScene { get; set; }

        /// <summary>
        /// A <see cref="UnityEngine.Rigidbody"/> in the simulation scene.
        /// </summary>
        public Rigidbody SimulationRigidbody { get; set; }

        /// <summary>
        /// The original <see cref="UnityEngine.Rigidbody"/> of the character (if it is one).
        /// This will be set to kinematic when in simulation.
        /// </summary>
        public Rigidbody MainRigidbody { get; }

        /// <summary>
        /// Always returns a valid rigidbody. If <see cref="IsBeingSimulated"/> then <see cref="SimulationRigidbody"/>,
        /// otherwise <see cref="MainRigidbody"/>.
        /// </summary>
        public Rigidbody Rigidbody { get; }

        /// <summary>
        /// Walking speed set on the character. 
        /// </summary>
        public Vector3 Velocity { get; set; }

        /// <summary>
        /// Angular velocity, set exclusively by Character Controller's controls.
        /// </summary>
        public Vector3 AngularVelocity { get; set; }

        /// <summary>
        /// Pose setters sit beside Velocity and AngularVelocity as the body's writable state.
        /// </summary>
        public Vector3 Position { get; set; }
        public Quaternion Rotation { get; set; }

        /// <summary>
        /// This overload leaves the force mode to the implementer; pass a ForceMode when it
        /// matters.
        /// </summary>
        public void AddForce(Vector3 force);
        /// <summary>
        /// Mode overload, matching the ForceMode parameter of Rigidbody.AddForce.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode);

        /// <summary>
        /// A collision of the body's simulated copy, handed to every listener.
        /// </summary>
        public void OnCollisionEnter(Collision collision)
        {
            if (CollisionListeners == null)
            {
                return;
            }
            foreach (ISimulatedCollisionListener listener in CollisionListeners)
            {
                listener?.OnSimulatedCollisionEnter(collision);
            }
        }

        /// <summary>
        /// A trigger entered by the body's simulated copy, handed to every listener.
        /// </summary>
        public void OnTriggerEnter(Collider collider)
        {
            if (CollisionListeners == null)
            {
                return;
            }
            foreach (ISimulatedCollisionListener listener in CollisionListeners)
            {
                listener?.OnSimulatedTriggerEnter(collider);
            }
        }

        /// <summary>
        /// The game object of the body.
        /// </summary>
        public GameObject GetGameObject()
        {
            return this is Component component ? component.gameObject : null;
        }
    }
}
