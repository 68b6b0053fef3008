using System;
using Opsive.UltimateCharacterController.Character;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// Character that needs to be simulated in a physics scene.
    /// Implement this interface and you will have to call all all methods like
    /// <see cref="UnityEngine.Physics.Simulate"/> or UpdatePosition,UpdateRotation in
    /// <see cref="SimulationPhysicsController.SimulateStep(float)"/>.
    /// </summary>
    public interface ISimulatedCharacter : ISimulatedBody
    {
        /// <summary>
        /// Will set up the local normal camera to follow this character
        /// and simulated camera will follow the character's natural camera.
        /// Use for switching to a client's POV.
        /// </summary>
        public void SetUpCamera();

        /// <summary>
        /// Will unbind the simulated camera from following the character's camera
        /// and will sync local normal camera's position to that
        /// of the character.
        /// Use for switching back to the host POV.
        /// </summary>
        public void ClearCamera();

        /// <summary>
        /// Plain settable Action properties: assigning with = replaces every handler already
        /// attached.
        /// </summary>
        public Action OnCameraClear { get; set; }
        public Action OnCameraSetUp { get; set; }

        /// <summary>
        /// The Opsive locomotion component behind this simulated character.
        /// </summary>
        public CharacterLocomotion Character { get; }

        /// <summary>
        /// The character's own colliders, as opposed to SimulatedColliders in the physics scene.
        /// </summary>
        public Collider[] CharacterColliders { get; }

        /// <summary>
        /// Colliders of this character that are being simulated.
        /// </summary>
        public Collider[] SimulatedColliders { get; set; }

        /// <summary>
        /// The camera of this character that is being simulated.
        /// </summary>
        public Transform SimulatedCameraTransform { get; set; }

        /// <summary>
        /// Also a settable Action, so = drops earlier subscribers.
        /// </summary>
        public Action<bool> OnEnterSimulation { get; set; }
        public GameObject[]SimulatedColliderGameObjects { get; set; }
        public bool SkipSimulationFrame{ get; set; }

        /// <summary>
        /// The physics scene the character's collisions are checked in.
        /// </summary>
        public PhysicsScene CollisionPhysicsScene { get; }

        /// <summary>
        /// The transform that moves with the simulated body.
        /// </summary>
        public Transform PhysicsTransform { get; }

        /// <summary>
        /// The character's up direction in the simulation.
        /// </summary>
        public Vector3 Up { get; set; }

        /// <summary>
        /// True when the character's own locomotion runs the core simulation.
        /// </summary>
        public bool RunCoreSimulation { get; }

        public Vector3 WorldSpaceVelocity { get; }

        /// <summary>
        /// The colliders that take part in collisions now.
        /// </summary>
        public Collider[] ActiveColliders { get; }

        /// <summary>
        /// The rigidbody that stands for the character in the platform's simulation scene.
        /// </summary>
        public Rigidbody CharacterSimulationRigidbody { get; }

        /// <summary>
        /// The object the character is anchored by (its root).
        /// </summary>
        public GameObject Anchor { get; }

        public void UpdateMotion();

        public void ProcessFixedAdditiveForces();

        public void ApplyPosition();

        public void SetLocalPositionAndRotation(Vector3 position, Quaternion rotation);

        /// <summary>
        /// Hands the character to the simulation's controller (true) or back to its own (false).
        /// </summary>
        public void ReplaceController(bool useSimulationController);
    }
}
