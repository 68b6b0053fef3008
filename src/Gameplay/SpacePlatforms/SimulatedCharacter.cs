/*
 * Every physics-facing member goes to SimulationRigidbody when one is assigned, and otherwise to
 * the object's own transform or cached fields, so the same calls work both before and after the
 * platform provides a simulation body. Forces given without a body are queued, and
 * ProcessFixedAdditiveForces applies them once a body exists. UpdateMotion and ApplyPosition copy
 * the body's rotation and position back to the transform. The camera methods set or clear this
 * object on the space camera controller and then run the matching callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Space;
using Opsive.UltimateCharacterController.Character;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// A standalone simulated character: an object of its own that a moving platform simulates in
    /// place of a character without one. It keeps its simulation state, follows its simulated
    /// body and hands the camera on as the player does.
    /// </summary>
    public class SimulatedCharacter : MonoBehaviour, ISimulatedCharacter
    {
        /// <summary>
        /// Backs Up and starts as world up.
        /// </summary>
        public Vector3 up = Vector3.up;
        /// <summary>
        /// Forces waiting for a simulation body: AddForce fills it only while no body is set, and
        /// ProcessFixedAdditiveForces empties it.
        /// </summary>
        public readonly List<Vector3> _additiveForces = new List<Vector3>();
        private Vector3 velocity;
        private Vector3 angularVelocity;

        public ISimulatedCollisionListener[] CollisionListeners { get; set; }
        public bool IsBeingSimulated { get; set; }
        public MovingSpacePlatform SimulationPlatform { get; set; }
        public PhysicsScene SimulationScene { get; set; }
        public Rigidbody SimulationRigidbody { get; set; }
        public Rigidbody MainRigidbody => GetComponent<Rigidbody>();
        public Rigidbody Rigidbody => MainRigidbody;

        public Vector3 Velocity
        {
            // The getter prefers the body's velocity, but the setter always stores the value as
            // well, so once the body is cleared the getter returns the last value set here.
            get => SimulationRigidbody != null ? SimulationRigidbody.velocity : velocity;
            set
            {
                velocity = value;
                if (SimulationRigidbody != null)
                {
                    SimulationRigidbody.velocity = value;
                }
            }
        }

        public Vector3 AngularVelocity
        {
            get => SimulationRigidbody != null ? SimulationRigidbody.angularVelocity : angularVelocity;
            set
            {
                angularVelocity = value;
                if (SimulationRigidbody != null)
                {
                    SimulationRigidbody.angularVelocity = value;
                }
            }
        }

        public Vector3 Position
        {
            get => transform.position;
            set
            {
                // With a body, MovePosition takes effect during the physics step rather than
                // moving the transform at once; ApplyPosition later copies the body's position to
                // the transform.
                if (SimulationRigidbody != null)
                {
                    SimulationRigidbody.MovePosition(value);
                }
                else
                {
                    transform.position = value;
                }
            }
        }

        public Quaternion Rotation
        {
            get => transform.rotation;
            set
            {
                if (SimulationRigidbody != null)
                {
                    SimulationRigidbody.MoveRotation(value);
                }
                else
                {
                    transform.rotation = value;
                }
            }
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (SimulationRigidbody != null)
            {
                SimulationRigidbody.AddForce(force, mode);
            }
            else
            {
                // Without a body the force is queued, whatever the mode, and
                // ProcessFixedAdditiveForces later applies each queued force as a velocity change.
                _additiveForces.Add(force);
            }
        }

        public Action OnCameraClear { get; set; }
        public Action OnCameraSetUp { get; set; }
        public Action<bool> OnEnterSimulation { get; set; }

        /// <summary>
        /// A standalone simulated character has no locomotion of its own.
        /// </summary>
        public CharacterLocomotion Character => GetComponent<CharacterLocomotion>();
        public Collider[] CharacterColliders => GetComponentsInChildren<Collider>();
        public Collider[] SimulatedColliders { get; set; }
        public Transform SimulatedCameraTransform { get; set; }
        public GameObject[] SimulatedColliderGameObjects { get; set; }
        public bool SkipSimulationFrame { get; set; }
        public PhysicsScene CollisionPhysicsScene => SimulationScene;
        public Transform PhysicsTransform => SimulationRigidbody != null ? SimulationRigidbody.transform : transform;

        public Vector3 Up
        {
            get => up;
            set => up = value;
        }

        /// <summary>
        /// The core simulation runs only while the platform is not simulating this character.
        /// </summary>
        public bool RunCoreSimulation => !IsBeingSimulated;
        public Vector3 WorldSpaceVelocity => Velocity;
        /// <summary>
        /// Uses SimulatedColliders when they are assigned and otherwise every collider in the
        /// children, drops null or disabled ones, and builds a new array on each read.
        /// </summary>
        public Collider[] ActiveColliders => (SimulatedColliders ?? CharacterColliders).Where(c => c != null && c.enabled).ToArray();
        public Rigidbody CharacterSimulationRigidbody => SimulationRigidbody;
        /// <summary>
        /// The root GameObject of this object's hierarchy, which is this object itself when it has
        /// no parent.
        /// </summary>
        public GameObject Anchor => transform.root.gameObject;

        /// <summary>
        /// Makes this the character the space camera follows.
        /// </summary>
        public void SetUpCamera()
        {
            SpaceObjectsAll.Singleton.CameraController.SimulatedCharacter = this;
            SpaceObjectsAll.Singleton.CameraController.Transitioning = false;
            OnCameraSetUp?.Invoke();
        }

        /// <summary>
        /// Leaves the space camera if it follows this character.
        /// </summary>
        public void ClearCamera()
        {
            var controller = SpaceObjectsAll.Singleton.CameraController;
            // Clears the controller only when it points at this character, so clearing one
            // character never detaches another; OnCameraClear runs either way.
            if (Equals(controller.SimulatedCharacter))
            {
                controller.SimulatedCharacter = null;
            }
            OnCameraClear?.Invoke();
        }

        /// <summary>
        /// While simulated, the object turns with its simulated body.
        /// </summary>
        public void UpdateMotion()
        {
            if (IsBeingSimulated && SimulationRigidbody != null)
            {
                transform.rotation = SimulationRigidbody.rotation;
            }
        }

        /// <summary>
        /// Applies the forces gathered since the last fixed step, then clears them; a skipped frame
        /// keeps them for the next one.
        /// </summary>
        public void ProcessFixedAdditiveForces()
        {
            // Without a body, the forces also stay queued until a step that has one.
            if (SkipSimulationFrame || SimulationRigidbody == null)
            {
                return;
            }
            foreach (var force in _additiveForces)
            {
                SimulationRigidbody.AddForce(force, ForceMode.VelocityChange);
            }
            _additiveForces.Clear();
        }

        /// <summary>
        /// Copies the body's position back to the transform, and does nothing when there is no
        /// body.
        /// </summary>
        public void ApplyPosition()
        {
            if (SimulationRigidbody != null)
            {
                transform.position = SimulationRigidbody.position;
            }
        }

        /// <summary>
        /// Sets the parent-relative values directly on the transform and bypasses any simulation
        /// body.
        /// </summary>
        public void SetLocalPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            transform.localPosition = position;
            transform.localRotation = rotation;
        }

        /// <summary>
        /// Only records the flag, which RunCoreSimulation and UpdateMotion read.
        /// </summary>
        public void ReplaceController(bool useSimulationController)
        {
            IsBeingSimulated = useSimulationController;
        }
    }
}
