/*
 * Keeps the carryables, characters and projectiles riding a platform and switches their gravity.
 * Registration adds each object once and sets its gravity state; UpdateGravityState pushes a new
 * on or off state to all registered characters and carryables and can apply configured pushes.
 * Pushes also go through the OnExternalForcePush event, to which the platform subscribes its own
 * RPC handler while enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Player = SYSALIN.Game.Player;

namespace Gameplay.SpacePlatforms {
    public partial class SpacePlatform : MonoBehaviour {
        public List<SYSALIN.Objects.CarryableObject> RegisteredCarryables = new List<SYSALIN.Objects.CarryableObject>();
        public List<SYSALIN.Game.Player.Player> RegisteredCharacters = new List<SYSALIN.Game.Player.Player>();
        public List<SimulatedProjectile> RegisteredProjectiles = new List<SimulatedProjectile>();

        [FormerlySerializedAs("UseGravityByDefault")] [FormerlySerializedAs("CarriablesUseGravityByDefault")] public bool CarryablesUseGravityByDefault = false;
        public bool IsCharacterGravityZone = true;

        [SerializeField]
        public float noGravityCharacterGravityMultiplier = 1f;
        public bool _gravityControllerActive;

        public GravityController GravityController = null;

        public virtual Vector3 Velocity { get; set; }
        public virtual Vector3 AngularVelocity { get; set; }
        public virtual Vector3 PositionDelta { get; }
        public virtual Quaternion RotationDelta { get; }
        /// <summary>
        /// True only when the platform is a character gravity zone, its gravity controller is on
        /// and carryables default to gravity.
        /// </summary>
        public bool CarryableGravityActive =>
            IsCharacterGravityZone && _gravityControllerActive &&
            CarryablesUseGravityByDefault;
        /// <summary>
        /// Example: inside a gravity zone with the controller off, characters use
        /// noGravityCharacterGravityMultiplier; with it on, or outside a zone, they use 1.
        /// </summary>
        public float CharacterGravityMultiplier {
            get {
                if (IsCharacterGravityZone) {
                    return (_gravityControllerActive) ? 1f : noGravityCharacterGravityMultiplier;
                }
                return 1f;
            }
        }
        
        /// <summary>
        /// When set, pushes go out when gravity turns on and on every character register or
        /// unregister, using the vectors below.
        /// </summary>
        public bool ApplyForceOnGravityLoss = false;
        public Vector3 OnGravityLossForceCarryables = new Vector3(0, 0, 0);
        public Vector3 OnGravityLossForceCharacters = new Vector3(0, 0, 0);
        
        private Action<Vector3> onExternalForcePush;
        public void UpdateGravityState(bool isOn) {
            _gravityControllerActive = isOn;
            GravityController.GravityAmount = isOn ? 1 : 0;

            foreach (var ch in RegisteredCharacters) {
                // Each character refreshes movement, behaviour groups and their behaviours, and
                // has its procedural animation enabled exactly when gravity is on.
                ch.PlayerMovementController.UpdateGravityState();
                var behaviourGroups = ch.gameObject.GetComponentsInChildren<SYSALIN.Game.Behaviours.BehaviourGroup>();
                foreach (var bg in behaviourGroups) {
                    bg.UpdateGroupPhysicsState();
                    foreach (var b in bg.behaviours) {
                        b.OnPhysicsStateUpdate();
                    }
                }
                
                var ppa = ch.G<Player.Animation.PlayerProcedualAnimation>();
                if (ppa != null)
                    ppa.enabled = isOn;
                else
                    UnityEngine.Debug.LogWarning("No PPA on character " + ch.gameObject + " " + ch.gameObject.GetInstanceID());
                UnityEngine.Debug.LogFormat("{1} Character enabled {0} , {2}", ch.enabled, ch.gameObject.name, ch.gameObject.GetInstanceID());
                if (isOn) {
                    
                    // With pushes enabled, each character gets its own push when gravity comes on.
                    if (!ApplyForceOnGravityLoss) continue;
                    ch.ExternalForcePush(OnGravityLossForceCharacters);
                }

            }

            // Runs once after the loop, when at least one character is registered.
            if (isOn && ApplyForceOnGravityLoss && RegisteredCharacters.Count > 0) {
                // Besides the per-character pushes, the platform-level event fires once with the
                // character vector.
                ExternalForcePush(OnGravityLossForceCharacters);
            }
            
            foreach (var c in RegisteredCarryables) {
                c.RequestGravityState(isOn, GravityController._gravityLayers);
                if (isOn) {
                    if (!ApplyForceOnGravityLoss) continue;
                    SYSALIN.Objects.CarryableObject co;
                    if ((co = c as SYSALIN.Objects.CarryableObject) == null) continue;
                    // The carryable vector is applied as torque, read in the carryable's local
                    // frame and turned into world space.
                    c.Rigidbody.AddTorque(co.transform.TransformDirection(OnGravityLossForceCarryables));
                }
                
            }

            // The event then fires once more with the carryable vector when any carryable is
            // registered.
            if (isOn && ApplyForceOnGravityLoss && RegisteredCarryables.Count > 0) {
                ExternalForcePush(OnGravityLossForceCarryables);
            }
        }

        /// <summary>
        /// Wraps the private delegate so outside code can only add and remove handlers.
        /// </summary>
        public event Action<Vector3> OnExternalForcePush {
            add {
                onExternalForcePush += value;
            }
            remove { onExternalForcePush -= value; }
        }

        public void ExternalForcePush(Vector3 force) {
            // With no handlers the call is skipped and only the log line runs.
            onExternalForcePush?.Invoke(force);
            UnityEngine.Debug.Log("External force. " + onExternalForcePush + " " + force);
        }

        /// <summary>
        /// The platform subscribes its own handler to its push event and can be found by its id
        /// from then on, until destroyed. Enable and disable must stay paired to avoid double
        /// invokes.
        /// </summary>
        public void OnEnable() {
            OnExternalForcePush += RPC_ExternalForcePush;
            DataManager.Instance.RegisterSpacePlatform(SpacePlatformId, this);
        }
        
        public void OnDisable() {
            // Only the handler is removed; the DataManager registration from OnEnable is left in
            // place.
            OnExternalForcePush -= RPC_ExternalForcePush;
        }

        public virtual void TryRegisterCarryable(SYSALIN.Objects.CarryableObject carryable) {
            // Duplicates are ignored; gravity follows CarryableGravityActive at the moment of
            // registration.
            if (RegisteredCarryables.Contains(carryable)) return;
            RegisteredCarryables.Add(carryable);
            bool gravityActive = CarryableGravityActive;
            carryable.RequestGravityState(gravityActive, GravityController._gravityLayers);
        }

        public virtual void TryUnregisterCarryable(SYSALIN.Objects.CarryableObject carryable) {
            if (RegisteredCarryables.Contains(carryable)) RegisteredCarryables.Remove(carryable);
            // Gravity is requested whether or not the carryable was registered.
            carryable.RequestGravityState(true, GravityController._gravityLayers);
        }

        public virtual void TryRegisterCharacter(SYSALIN.Game.Player.Player character) {
            if (RegisteredCharacters.Contains(character)) return;
            // After adding, the character's movement and camera are refreshed and every behaviour
            // gets OnForceState, then OnPhysicsStateUpdate.
            RegisteredCharacters.Add(character);
            UnityEngine.Debug.Log(String.Format("Register character. {0} {1}", character.gameObject.name, character.gameObject.GetInstanceID()));
            character.PlayerMovementController.UpdateGravityState();
            character.gameObject.GetComponentInChildren<Player.ThirdPersonFirstPersonCamera>().EnableGravity();
            foreach (var behaviourGroup in character.gameObject.GetComponentsInChildren<SYSALIN.Game.Behaviours.BehaviourGroup>()) {
                foreach (var behaviour in behaviourGroup.behaviours) {
                    behaviour.OnForceState.Invoke();
                    behaviour.OnPhysicsStateUpdate();
                }
            }
            if (ApplyForceOnGravityLoss)
                character.ExternalForcePush(OnGravityLossForceCharacters);
        }

        public virtual void TryUnregisterCharacter(SYSALIN.Game.Player.Player character) {
            // Removed before the refreshes; behaviours here are called in the reverse pair order,
            // OnPhysicsStateUpdate first.
            if (RegisteredCharacters.Contains(character)) RegisteredCharacters.Remove(character);
            character.PlayerMovementController.UpdateGravityState();
            character.gameObject.GetComponentInChildren<Player.ThirdPersonFirstPersonCamera>().EnableGravity();
            foreach (var behaviourGroup in character.gameObject.GetComponentsInChildren<SYSALIN.Game.Behaviours.BehaviourGroup>()) {
                foreach (var behaviour in behaviourGroup.behaviours) {
                    behaviour.OnPhysicsStateUpdate();
                    behaviour.OnForceState.Invoke();
                }
            }
            if (ApplyForceOnGravityLoss)
                character.ExternalForcePush(OnGravityLossForceCharacters);
        }

        public virtual void TryRegisterProjectile(SimulatedProjectile projectile) {
            // Duplicates are ignored; removing an unknown projectile does nothing.
            if (RegisteredProjectiles.Contains(projectile)) return;
            RegisteredProjectiles.Add(projectile);
        }

        public virtual void TryUnregisterProjectile(SimulatedProjectile projectile) {
            if (RegisteredProjectiles.Contains(projectile)) RegisteredProjectiles.Remove(projectile);
        }
    }
}
