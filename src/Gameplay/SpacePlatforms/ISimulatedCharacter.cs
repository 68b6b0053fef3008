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
    }
}
