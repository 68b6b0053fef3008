/*
 * Moves a platform as a kinematic proxy of a synced rigidbody and manages a separate physics scene
 * for it. Each FixedUpdate reads or writes the body's velocity, damps it with friction, then snaps
 * the transform to the body while recording the step's deltas for riders. SetUpSimulationScene
 * builds that scene from a clone of the platform and fills the passive and active collider maps,
 * which the collider, carryable and character methods use to switch collisions on or off and move
 * objects between layers. PreMove and SimulatePhysicsScene move the platform into the local scene,
 * step it and move it back.
 */
using System;
using System.Collections.Generic;
using Opsive.UltimateCharacterController.Objects;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Serialization;
using Player = SYSALIN.Game.Player;

namespace Gameplay.SpacePlatforms {
    public partial class MovingSpacePlatform : SpacePlatform, IRigidbodyMovingPlatform {
        public float TeleportDistance = 25f;
        public float TeleportSpeedAdjustMult = 1f;
        public float TeleportMaxAngleDelta = 10f;
        /// <summary>
        /// Linear and angular velocity are kept in the platform's local space; FixedUpdate converts
        /// them to world space with TransformDirection before handing them to the body.
        /// </summary>
        public Vector3 velocity;
        public Vector3 angularVelocity;

        [NonSerialized]
        public Vector3 Position;

        public Transform SyncedTransform;

        /// <summary>
        /// The rigidbody whose pose the platform follows; SetUpSimulationScene replaces it with the
        /// clone's rigidbody.
        /// </summary>
        public Rigidbody syncedRigidBody;

        public bool GlobalTranslation;

        [NonSerialized]
        public Quaternion Rotation;

        [NonSerialized]
        public Quaternion CorrectedRot;

        /// <summary>
        /// Per-step movement written by FixedUpdate: body position minus transform position before
        /// the snap, and the matching rotation; exposed as PositionDelta and RotationDelta.
        /// </summary>
        public Vector3 positionDelta;
        public Quaternion rotationDelta;

        /// <summary>
        /// Network target position set by MovingSpacePlatformPun; UpdateCorrectionSpeed measures
        /// its distance from the body.
        /// </summary>
        [HideInInspector]
        public Vector3 CorrectedPosition;

        public float PositionCorrectionSpeed;
        public float RotationCorrectionSpeed;


        /// <summary>
        /// Divisor for both correction speeds, set from received data; zero makes them infinite or
        /// NaN.
        /// </summary>
        public float CorrectionTime;

        public SpacePlatformData PhysicalData;
        /// <summary>
        /// Set by the velocity and torque setters so the next FixedUpdate keeps the script's value
        /// instead of reading the body's; FixedUpdate clears both.
        /// </summary>
        public bool addingForce;
        public bool addingTorque;

        /// <summary>
        /// Scene created with its own 3D physics by SetUpSimulationScene; physicsScene is its
        /// PhysicsScene and is stepped by SimulatePhysicsScene.
        /// </summary>
        public UnityEngine.SceneManagement.Scene simulationScene;
        public PhysicsScene physicsScene;

        /// <summary>
        /// Layer numbers this class moves objects between: 19 when added as passive or when a
        /// connecting collider is disabled, 27 when enabled or when near a registered carryable or
        /// character, and 0 when a passive object is removed.
        /// </summary>
        public const int IGNORE_COL_LAYER = 19;
        public const int MOVING_PLATFORM_LAYER = 27;
        public const int DEFAULT_LAYER = 0;
        

        /// <summary>
        /// FormerlySerializedAs keeps values that were serialized under the name ColliderRoots.
        /// </summary>
        [FormerlySerializedAs("ColliderRoots")]
        public Transform[] PassiveColliderRoots;

        /// <summary>
        /// Transforms reparented under the synced rigidbody at the end of SetUpSimulationScene.
        /// </summary>
        public Transform[] ActiveColliderRoots;

        /// <summary>
        /// Filled by SetUpSimulationScene with each collider as both key and value, so ContainsKey
        /// and ContainsValue give the same answer.
        /// </summary>
        public Dictionary<Collider, Collider> ActiveColliders = new Dictionary<Collider, Collider>();
        public Dictionary<Collider, Collider> PassiveColliders = new Dictionary<Collider, Collider>();
        
        // Allows to simulate all gameobjects in the simulation scene
        public Dictionary<ISimulatedBody, Rigidbody> simulatedBodies = new Dictionary<ISimulatedBody, Rigidbody>();

        public Dictionary<ISimulatedCharacter, Rigidbody> simulatedCharacters = new Dictionary<ISimulatedCharacter, Rigidbody>();

        /// <summary>
        /// Maps each added object to a list holding that same object once per AddColliderObject
        /// call; RemoveColliderObject takes one entry out.
        /// </summary>
        public Dictionary<GameObject, List<GameObject>> colliderObjects = new Dictionary<GameObject, List<GameObject>>();

        public override Vector3 Velocity {
            get => velocity;
            set => velocity = value;
        }

        public override Vector3 AngularVelocity {
            get => angularVelocity;
            set => angularVelocity = value;
        }

        public Rigidbody Rigidbody => syncedRigidBody;
        
        public Vector3 WorldSpaceVelocity {
            // Example: local Velocity (0, 0, 100) with no rotation reads as world (0, 0, 2); the
            // setter multiplies back by 50, so a set followed by a get returns the same vector.
            get { return transform.TransformDirection(Velocity / 50f); }
            set { Velocity = transform.InverseTransformDirection(value) * 50f; }
        }

        public SimulatedMovingSpacePlatform simulatedMovingSpacePlatform;

        public override Vector3 PositionDelta => positionDelta;

        public override Quaternion RotationDelta => rotationDelta;

        public UnityEngine.SceneManagement.Scene mainScene;

        public void Awake() {
        }

        public void OnDestroy() {
            // Pushes pending transform changes into the physics engine before the platform goes
            // away.
            Physics.SyncTransforms();
        }

        public void SetVelocity(Vector3 vel, Vector3 angularVel) {
            // Both flags are set so FixedUpdate uses these values for the next step instead of
            // overwriting them from the body.
            addingForce = true;
            addingTorque = true;
            Velocity = vel;
            AngularVelocity = angularVel;
        }

        public void AddVelocity(Vector3 vel) {
            addingForce = true;
            Velocity += vel;
        }

        public void AddForce(Vector3 energy, bool worldSpace = true, bool usesPlayerInput = false) {
            addingForce = true;
            // Velocity is stored in local space, so a world-space push is rotated into the
            // platform's frame first; usesPlayerInput is not read.
            Velocity += (worldSpace) ? transform.InverseTransformDirection(energy) : energy;
        }

        public void AddTorque(Vector3 torque, bool usesPlayerInput = false) {
            addingTorque = true;
            // The torque is added without conversion, so it is taken in the same local frame as
            // AngularVelocity.
            AngularVelocity += torque;
        }

        public void SetPitch(float pitch) {
            // Only the x Euler angle changes; y and z are kept from the current local rotation,
            // and SetRoll does the same for z.
            var euler = transform.localEulerAngles;
            transform.localEulerAngles = new Vector3(pitch, euler.y, euler.z);
        }

        public void SetRoll(float roll) {
            var euler = transform.localEulerAngles;
            transform.localEulerAngles = new Vector3(euler.x, euler.y, roll);
        }

        /// <summary>
        /// Example with Friction 0.5, MinVelocityFriction 1 and deltaTime 0.02: the factor is 0.99
        /// and the floor 0.02, so x = 1 becomes 0.99 and then 0.97, while x = 0.015 becomes 0.01485
        /// and snaps to 0.
        /// </summary>
        public void ApplyFriction(float deltaTime) {
            float friction = 1f - (PhysicalData.Friction * deltaTime);
            float minVelocity = PhysicalData.MinVelocityFriction * deltaTime;
            Velocity *= friction;
            Vector3 sign = new Vector3(
                Math.Sign(Velocity.x),
                Math.Sign(Velocity.y),
                Math.Sign(Velocity.z)
            );
            // A component at least as large as the floor moves toward zero by the floor and keeps
            // its sign; a smaller one becomes 0, so no axis crosses zero.
            Velocity = new Vector3( // check for min velo
                Math.Abs(Velocity.x) < minVelocity ? 0f : (Velocity.x - minVelocity * sign.x),
                Math.Abs(Velocity.y) < minVelocity ? 0f : (Velocity.y - minVelocity * sign.y),
                Math.Abs(Velocity.z) < minVelocity ? 0f : (Velocity.z - minVelocity * sign.z)
            );
            // The angular part repeats the same two steps with its own rate and floor.
            friction = 1f - (PhysicalData.AngularFriction * deltaTime);
            minVelocity = PhysicalData.MinAngularVelocityFriction * deltaTime;
            AngularVelocity *= friction;
            Vector3 aSign = new Vector3(
                Math.Sign(AngularVelocity.x),
                Math.Sign(AngularVelocity.y),
                Math.Sign(AngularVelocity.z)
            );
            AngularVelocity = new Vector3(
                Math.Abs(AngularVelocity.x) < minVelocity ? 0f : (AngularVelocity.x - minVelocity * aSign.x),
                Math.Abs(AngularVelocity.y) < minVelocity ? 0f : (AngularVelocity.y - minVelocity * aSign.y),
                Math.Abs(AngularVelocity.z) < minVelocity ? 0f : (AngularVelocity.z - minVelocity * aSign.z)
            );
        }

        public void Teleport(Vector3 position, Quaternion rotation) {
            // Transform and body get the same pose, so unless the body moves before the next
            // FixedUpdate, that step's deltas are zero.
            transform.position = position;
            transform.rotation = rotation;
            syncedRigidBody.position = position;
            syncedRigidBody.rotation = rotation;
        }

        /// <summary>
        /// A velocity set or added since the last step is handed to the synced rigidbody; else
        /// the platform's velocity follows the body's. Friction then damps it. The visible
        /// transform jumps straight to the synced rigidbody's pose each physics step. The deltas
        /// are recorded first so riders can be moved by the same amount.
        /// </summary>
        public void FixedUpdate() {
            // The body's world velocity is turned into local space to match how Velocity is kept.
            if (!addingForce) Velocity = transform.InverseTransformDirection(syncedRigidBody.velocity);
            if (!addingTorque) AngularVelocity = transform.InverseTransformDirection(syncedRigidBody.angularVelocity);
            addingForce = addingTorque = false;
            ApplyFriction(Time.fixedDeltaTime);
            // The damped local values go back to the body in world space.
            syncedRigidBody.velocity = transform.TransformDirection(Velocity);
            syncedRigidBody.angularVelocity = transform.TransformDirection(AngularVelocity);
            // Uses CorrectedPosition and CorrectionTime, which MovingSpacePlatformPun fills on
            // non-master clients.
            UpdateCorrectionSpeed();
            positionDelta = TargetPosition - transform.position;
            // Rotation that takes the current transform rotation to the body's; multiplying it on
            // the left of the old rotation gives the new one.
            rotationDelta = TargetRotation * Quaternion.Inverse(transform.rotation);
            transform.position += positionDelta;
            transform.rotation = TargetRotation;
            // The body is written back from the snapped transform, so both hold the same pose at
            // the end of the step.
            syncedRigidBody.position = transform.position;
            syncedRigidBody.rotation = transform.rotation;
        }

        public void UpdateCorrectionSpeed() {
            // Example: a CorrectedPosition 5 units from the body and a CorrectionTime of 0.5 give
            // a position speed of 10; a 30 degree gap to TargetRotation gives a rotation speed of
            // 60.
            PositionCorrectionSpeed = DeltaPosition.magnitude / CorrectionTime;
            var rotDelta = Quaternion.Angle(syncedRigidBody.rotation, TargetRotation);
            RotationCorrectionSpeed = rotDelta / CorrectionTime;
        }

        public Vector3 TargetPosition => syncedRigidBody.position;
        public Quaternion TargetRotation => syncedRigidBody.rotation;
        /// <summary>
        /// Offset from the body to the network target; zero once the body reaches
        /// CorrectedPosition.
        /// </summary>
        public Vector3 DeltaPosition => CorrectedPosition - TargetPosition;
        public Quaternion DeltaRotation => Quaternion.identity;

        public void SetUpSimulationScene() {
            // The new scene gets its own 3D physics world, so bodies moved into it move only when
            // physicsScene.Simulate is called.
            simulationScene = UnityEngine.SceneManagement.SceneManager.CreateScene("PhysicsScene_" + GetInstanceID(), new UnityEngine.SceneManagement.CreateSceneParameters(UnityEngine.SceneManagement.LocalPhysicsMode.Physics3D));

            physicsScene = simulationScene.GetPhysicsScene();
            
            var sceneManager = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            // Remembered so SimulatePhysicsScene can move the platform back.
            mainScene = sceneManager;

            Debug.LogFormat("Main scene info. name: {0}, path: {1}, handle: {2}", sceneManager.name, sceneManager.path, sceneManager.handle);

            sceneManager = UnityEngine.SceneManagement.SceneManager.GetSceneByPath("Assets/_CG-Assets/Scenes/Client/NetworkScene.unity");

            Debug.LogFormat("Parent scene info. name: {0}, path: {1}, handle: {2}", sceneManager.name, sceneManager.path, sceneManager.handle);

            sceneManager = UnityEngine.SceneManagement.SceneManager.CreateScene("SimulationScene_" + GetInstanceID(), new UnityEngine.SceneManagement.CreateSceneParameters(UnityEngine.SceneManagement.LocalPhysicsMode.Physics3D));

            Debug.LogFormat("Simulation scene info. name: {0}, path: {1}, handle: {2}", sceneManager.name, sceneManager.path, sceneManager.handle);
            
            // MoveGameObjectToScene works only on root objects, so the synced body must not be
            // parented under another object here.
            UnityEngine.SceneManagement.SceneManager.MoveGameObjectToScene(syncedRigidBody.gameObject, simulationScene);
            
            var clone = Instantiate(gameObject, transform.position, transform.rotation);
            var cloneMP = clone.GetComponent<MovingSpacePlatform>();
            // From here on the platform follows the clone's rigidbody instead of the body moved
            // above.
            syncedRigidBody = cloneMP.Rigidbody;
            // Destroy takes effect at the end of the frame, so the component is also disabled to
            // keep its Update and FixedUpdate from running on the clone until then.
            Destroy(cloneMP);
            cloneMP.enabled = false;
            
            // Any player copied with the platform gets a fresh position history and no cached
            // direction transform in its animation controller.
            var allActive = new []{ clone.GetComponentInChildren<Player.Player>() };
            foreach (var ac in allActive) {
                if (ac != null) {
                    var acAnim = ac.Body.GetComponent<Player.Animation.PlayerAnimationController>();
                    acAnim.lastCharacterPositions = new Vector3[Player.Animation.PlayerAnimationController.MAXLASTPOS];
                    acAnim._inverseTransformDirection = null;
                }
            }
            
            // The clone's hover effect, thruster and mounted weapon components are disabled, their
            // objects deactivated together with any DSPAudioSource, and their names given a
            // suffix.
            var togglableComponents = new UnityEngine.Object[]{ clone.GetComponentInChildren< SYSALIN.Effects.Other.MoveFromHoverEffect>(), clone.GetComponentInChildren<ThrusterController>(), clone.GetComponentInChildren<SYSALIN.Objects.MountedWeaponSimulation>() };
            foreach (var tc in togglableComponents) {
                if (tc == null) continue;
                ((MonoBehaviour)tc).enabled = false;
                var fx = (MonoBehaviour)tc;
                if (fx == null) continue;
                var audioSource = fx.GetComponent<SYSALIN.AudioHandler.DSPAudioSource>();
                if (audioSource != null) {
                    audioSource.enabled = false;
                    audioSource.gameObject.SetActive(false);
                }

                fx.transform.gameObject.SetActive(false);
                tc.name += "_movingPlatform_clone";
            }
            
            // Moved after its components are switched off and before its colliders are read, so
            // the collider maps hold colliders that live in the physics scene.
            UnityEngine.SceneManagement.SceneManager.MoveGameObjectToScene(clone, simulationScene);
            CopyColliders(transform, clone.GetComponentsInChildren<Collider>(true), syncedRigidBody.gameObject);
            
            void ProcessColliders(Collider[] cols, Dictionary<Collider, Collider> target) {
                foreach (var c in cols) {
                    if (c != null) {
                        IngameDebugConsole.DebugLogConsole.Log("Collider found");
                        var pCol = c;
                        // Add throws on a duplicate key. Here the key and value are the same
                        // collider, so each collider on an object gets its own entry.
                        target.Add(pCol, c);
                    }
                }
            }

            // Every collider of the clone, inactive ones included, becomes a passive collider;
            // AddColliderObject and ValidStaticCollider look them up here.
            ProcessColliders(clone.GetComponentsInChildren<Collider>(true), PassiveColliders);
            
            // A child of the body at zero local offset, identity rotation and unit scale, used as
            // the frame for CopyColliders' placement.
            var activeColTransform = new GameObject("activeColliderTransform");
            activeColTransform.transform.SetParent(syncedRigidBody.transform);
            activeColTransform.transform.localPosition = Vector3.zero;
            activeColTransform.transform.localRotation = Quaternion.identity;
            activeColTransform.transform.localScale = Vector3.one;
            ProcessColliders(CopyColliders(activeColTransform.transform, clone.GetComponentsInChildren<Collider>(true), syncedRigidBody.gameObject), ActiveColliders);

            // Parented to the body so they move with it and are carried into whatever scene the
            // body is moved to.
            foreach (var ar in this.ActiveColliderRoots) {
                ar.SetParent(syncedRigidBody.gameObject.transform);
            }

            // Registered with MultiSceneManager; DestroySimulationScene takes it out again before
            // unloading.
            MultiSceneManager.AllScenes.Add(simulationScene);
            IngameDebugConsole.DebugLogConsole.Log("Finished new physics scene setup. " + clone.gameObject.scene.name);
        }

        public void DestroySimulationScene() {
            MultiSceneManager.AllScenes.Remove(simulationScene);
            // Unloading is asynchronous, so the scene's objects can still exist until the
            // operation finishes.
            UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(simulationScene);
        }

        public void EnterSimulationScene() {
        }
        public void ExitSimulationScene() {
        }

        public int simulationCounter = 0;

        public void PreMove() {
            // Each simulated character swaps its controller out and turns off setID on its
            // InputHandler before the move, then back on after the scene list is refreshed.
            if (simulatedBodies.Count > 0)
                foreach (var sc in simulatedCharacters) {
                    sc.Key.ReplaceController(false); // prepare to move character out of simulation scene
                    sc.Key.Anchor.GetComponent<Player.InputHandler>().setID = false;
                }

            // Platform and body go into the local physics scene so SimulatePhysicsScene steps them
            // there.
            UnityEngine.SceneManagement.SceneManager.MoveGameObjectToScene(transform.gameObject, simulationScene);
            UnityEngine.SceneManagement.SceneManager.MoveGameObjectToScene(syncedRigidBody.gameObject, simulationScene);

            MultiSceneManager.INSTANCE.FSim.UpdatePhysicsSimulationScenes();

            if (simulatedBodies.Count > 0)
                foreach (var sc in simulatedCharacters) {
                    sc.Key.ReplaceController(true);
                    sc.Key.Anchor.GetComponent<Player.InputHandler>().setID = true;
                }
        }

        public void SimulatePhysicsScene() {
            // Steps only the local scene, by one fixed timestep.
            physicsScene.Simulate(Time.fixedDeltaTime);
            // Update raises simulationCounter each frame; once it exceeds 10, each call also
            // returns platform and body to mainScene and refreshes the scene list.
            if (simulationCounter > 10) {
                UnityEngine.SceneManagement.SceneManager.MoveGameObjectToScene(transform.gameObject, mainScene);
                UnityEngine.SceneManagement.SceneManager.MoveGameObjectToScene(syncedRigidBody.gameObject, mainScene);
                MultiSceneManager.INSTANCE.FSim.UpdatePhysicsSimulationScenes();
            }
        }

        public void Update() {
            // Frames are counted only while simulationScene.name is not null.
            if (simulationScene.name == null) return;

            simulationCounter++;
        }

        public void AddColliderObject(GameObject obj) {
            // Case 1: an object on layer 0, or whose collider is a passive collider, goes to layer
            // 19 and, if it has a collider, that collider is ignored by every passive collider.
            // Case 2: any other object with a collider ignores the active colliders. An object
            // with no collider and not on layer 0 only logs an error.
            if (obj.layer == DEFAULT_LAYER || (obj.GetComponent<Collider>() != null && PassiveColliders.ContainsValue(obj.GetComponent<Collider>())))
                {
                obj.layer = IGNORE_COL_LAYER;
                IngameDebugConsole.DebugLogConsole.Log("Colliders. " + PassiveColliders.Values.Count, true);
                foreach (var p in PassiveColliders.Values) {
                    var col = obj.GetComponent<Collider>();
                    if (col == null)
                        continue;

                    // These checks only log when the passive collider or the object is outside the
                    // physics scene; the ignore call still runs.
                    if (p.gameObject.scene != simulationScene) {
                        IngameDebugConsole.DebugLogConsole.Log("Passive Collider not in proper scene. " + p.gameObject.scene.name + " " + p.gameObject.scene.path + " " + p.gameObject.scene.handle + " vs " + simulationScene.name + " " + simulationScene.path + " " + simulationScene.handle, true);
                    }
                    if (obj.scene != simulationScene) {
                        IngameDebugConsole.DebugLogConsole.Log("Object not in proper scene. " + obj.scene.name + " " + obj.scene.path + " " + obj.scene.handle + " vs " + simulationScene.name + " " + simulationScene.path + " " + simulationScene.handle, true);
                    }

                    Physics.IgnoreCollision(p, col, true);

                }
            }
            else if (ValidActiveCollider(obj.GetComponent<Collider>())) {
                foreach (var ac in ActiveColliders) {
                    // Applies only while the object's collider is enabled; each active pair is
                    // also set to ignore itself.
                    if (obj.GetComponent<Collider>().enabled) {
                        Physics.IgnoreCollision(ac.Key, ac.Value, true);
                        Physics.IgnoreCollision(ac.Value, obj.GetComponent<Collider>(), true);
                        IngameDebugConsole.DebugLogConsole.Log("Ignoring incident collider. " + ac.Value.gameObject.name + " " + obj.gameObject.name);
                    }
                }
            } else {
                Debug.LogError("col not added");
            }

            // Repeated adds append the object again, so the list counts how many times it was
            // added.
            if (colliderObjects.ContainsKey(obj))
                colliderObjects[obj].Add(obj);
            else
                colliderObjects.Add(obj, new List<GameObject>() { obj });
        }

        public void DisableConnectingCollider(Collider col) {

            foreach (var c in this.ActiveColliders) {
                // Any null among the two colliders or their objects logs and stops at once: pairs
                // handled earlier stay ignored and the layer is not changed.
                if (col == null || c.Key == null || col.gameObject == null || c.Key.gameObject == null) {
                    Debug.LogWarning("Handle null collider in platform dictionaries. " + (col == null) + " " + (c.Key == null) + " " + (col == null || col.gameObject == null) + " " + (c.Key == null || c.Key.gameObject == null) + " " + (col != null) + " " + (col != null && col.gameObject != null));
                    return;
                }
                Physics.IgnoreCollision(c.Key, col, true);
            }

            // The collider moves to layer 19 after it ignores every active collider.
            col.gameObject.layer = IGNORE_COL_LAYER;

        }

        public void EnableConnectingCollider(Collider col) {
            foreach (var c in this.ActiveColliders) {
                if (col == null || c.Key == null || col.gameObject == null || c.Key.gameObject == null) {
                    Debug.LogWarning("Handle null collider in platform dictionaries. " + (col == null) + " " + (c.Key == null) + " " + (col == null || col.gameObject == null) + " " + (c.Key == null || c.Key.gameObject == null) + " " + (col != null) + " " + (col != null && col.gameObject != null));
                    return;
                }
                // Reverses DisableConnectingCollider: collisions with each active collider come
                // back and the object returns to layer 27.
                Physics.IgnoreCollision(c.Key, col, false);
            }

            col.gameObject.layer = MOVING_PLATFORM_LAYER;
        }

        public bool ValidLayer(Collider col) {
            // Accepts exactly the default and moving-platform layers.
            return col.gameObject.layer == DEFAULT_LAYER || col.gameObject.layer == MOVING_PLATFORM_LAYER;
        }

        public bool ValidActiveCollider(Collider col) {
            // A null collider is rejected before the lookup; any collider not in PassiveColliders
            // counts as active, including ones this platform has never seen.
            if (col == null) return false;

            if (PassiveColliders.ContainsKey(col)) return false;

            return true;
        }

        public bool ValidStaticCollider(Collider col) {
            // Unlike ValidActiveCollider there is no null check, and Dictionary.ContainsKey throws
            // ArgumentNullException on a C# null key.
            if (PassiveColliders.ContainsKey(col)) return true;
            return false;
        }

        public void RemoveColliderObject(GameObject obj) {
            // Mirrors AddColliderObject: a passive or layer-0 object goes back to layer 0 and
            // collides with the passive colliders again; other objects with a collider collide
            // with both sides of each active pair again.
            if (obj.layer == DEFAULT_LAYER || (obj.GetComponent<Collider>() != null && (PassiveColliders.ContainsValue(obj.GetComponent<Collider>()) || PassiveColliders.ContainsValue(obj.GetComponent<Collider>()))))
            {
                obj.layer = DEFAULT_LAYER;
                foreach (var p in PassiveColliders.Values) {
                    var col = obj.GetComponent<Collider>();
                    if (col != null)
                    {
                        Physics.IgnoreCollision(p, col, false);
                    }
                }
            }
            else if (ValidActiveCollider(obj.GetComponent<Collider>())) {
                foreach (var ac in ActiveColliders) {
                    Physics.IgnoreCollision(obj.GetComponent<Collider>(), ac.Value, false);
                    Physics.IgnoreCollision(obj.GetComponent<Collider>(), ac.Key, false);
                }
            } else {
                Debug.LogError("col not added");
            }

            IngameDebugConsole.DebugLogConsole.Log("Physics Platform Removed Collider", true);

            // Removes one occurrence; the key stays even when its list becomes empty.
            if (colliderObjects.ContainsKey(obj))
                colliderObjects[obj].Remove(obj);
        }

        public void AddSimulationObject(ISimulatedBody rb) {
            // Dictionary.Add throws if the body is already present; the register methods below
            // check ContainsKey first.
            simulatedBodies.Add(rb, rb.Rigidbody);
        }

        public void RemoveSimulationObject(ISimulatedBody rb) {
            // Removing an absent body does nothing.
            simulatedBodies.Remove(rb);
        }

        public void AddSimulationCharacter(ISimulatedCharacter rb) {
            // Same duplicate rule as AddSimulationObject, keyed by character.
            simulatedCharacters.Add(rb, rb.CharacterSimulationRigidbody);
        }

        public void RemoveSimulationCharacter(ISimulatedCharacter rb) {
            simulatedCharacters.Remove(rb);
        }

        public override void TryRegisterCarryable(SYSALIN.Objects.CarryableObject carryable) {
            // The base call adds the carryable to RegisteredCarryables and sets its gravity before
            // it is reparented.
            base.TryRegisterCarryable(carryable);
            // Local pose is saved before the parent change and written back after, so the
            // carryable keeps the offset it had from its old parent, now relative to the synced
            // body.
            var lastPos = carryable.transform.localPosition;
            var lastRot = carryable.transform.localRotation;
            var rb = carryable.Rigidbody;
            carryable.transform.parent = syncedRigidBody.transform;
            // Kinematic so it moves only with the body it is parented to.
            carryable.Rigidbody.isKinematic = true;
            carryable.transform.localPosition = lastPos;
            carryable.transform.localRotation = lastRot;

            if (!simulatedBodies.ContainsKey(carryable))
                AddSimulationObject(carryable);

            // The carryable's body starts on layer 19; the loop then sets layers or ignores
            // collisions for each other simulated body.
            rb.gameObject.layer = IGNORE_COL_LAYER;
            foreach (var kv in simulatedBodies) {
                if (carryable.transform.gameObject == kv.Key.GetGameObject()) {
                    // The entry for the carryable itself puts that body and the carryable on layer
                    // 27.
                    kv.Value.gameObject.layer = rb.gameObject.layer = MOVING_PLATFORM_LAYER;
                    continue;
                }
                var transf = kv.Value;
                if (carryable.transform == transf.transform) continue;
                // Example: a body 3 units away is moved to layer 27; one 5 units away instead has
                // its collider set to ignore the carryable's collider.
                if (Vector3.Distance(transf.transform.position, rb.transform.position) < 4f) {
                    transf.gameObject.layer = MOVING_PLATFORM_LAYER;
                    continue;
                }
                var col = kv.Value.GetComponent<Collider>();
                var col2 = rb.GetComponent<Collider>();
                if (col == null || col2 == null || col == col2) continue;
                Physics.IgnoreCollision(col, col2);
            }
        }

        public override void TryUnregisterCarryable(SYSALIN.Objects.CarryableObject carryable) {
            if (simulatedBodies.ContainsKey(carryable)) simulatedBodies.Remove(carryable);
            base.TryUnregisterCarryable(carryable);
        }

        public override void TryRegisterCharacter(SYSALIN.Game.Player.Player character) {
            // The rigidbody comes from the character's UCC object, not from the character's own
            // transform.
            var rb = character.UCCGameObject.GetComponent<Rigidbody>();
            base.TryRegisterCharacter(character);

            // Only local position is restored after reparenting; local rotation is not restored.
            var lastPos = character.transform.localPosition;

            if (!simulatedBodies.ContainsKey(character))
                AddSimulationObject(character);

            character.transform.parent = syncedRigidBody.transform;
            character.transform.localPosition = lastPos;

            // Layer 19 while neighbours are processed, then layer 27 at the end of the method.
            rb.gameObject.layer = IGNORE_COL_LAYER;
            foreach (var kv in simulatedBodies) {
                if (character.gameObject == kv.Key.GetGameObject()) {
                    continue;
                }
                var transf = kv.Value;
                if (character.transform == transf.transform) continue;
                if (Vector3.Distance(transf.transform.position, rb.transform.position) < 4f) {
                    transf.gameObject.layer = MOVING_PLATFORM_LAYER;
                    continue;
                }
                var col = kv.Value.GetComponent<Collider>();
                var col2 = rb.GetComponent<Collider>();
                if (col == null || col2 == null || col == col2) continue;
                Physics.IgnoreCollision(col, col2);
            }

            // The same distance rule is applied to the active colliders: within 4 units they move
            // to layer 27, otherwise they ignore the character's collider.
            foreach (var kv in ActiveColliders) {
                if (character.gameObject == kv.Key.GetGameObject()) {
                    continue;
                }
                var transf = kv.Value;
                if (character.transform == transf.transform) continue;
                if (Vector3.Distance(transf.transform.position, rb.transform.position) < 4f) {
                    transf.gameObject.layer = MOVING_PLATFORM_LAYER;
                    continue;
                }
                var col = kv.Value.GetComponent<Collider>();
                var col2 = rb.GetComponent<Collider>();
                if (col == null || col2 == null || col == col2) continue;
                Physics.IgnoreCollision(col, col2);
            }

            rb.gameObject.layer = MOVING_PLATFORM_LAYER;
        }

        public override void TryUnregisterCharacter(SYSALIN.Game.Player.Player character) {
            if (simulatedBodies.ContainsKey(character)) simulatedBodies.Remove(character);
            base.TryUnregisterCharacter(character);
        }

        public override void TryRegisterProjectile(SimulatedProjectile projectile) {
            base.TryRegisterProjectile(projectile);
            // IgnoreLayerCollision changes the global layer matrix, so this affects every object
            // on the projectile's layer and on layers 11, 14, 20, 21 and 27, not only this
            // projectile.
            Physics.IgnoreLayerCollision(projectile.gameObject.layer, 11, true);
            Physics.IgnoreLayerCollision(projectile.gameObject.layer, 14, true);
            Physics.IgnoreLayerCollision(projectile.gameObject.layer, 21, true);
            Physics.IgnoreLayerCollision(projectile.gameObject.layer, MOVING_PLATFORM_LAYER, true);
            Physics.IgnoreLayerCollision(projectile.gameObject.layer, 20, true);
        }

        public override void TryUnregisterProjectile(SimulatedProjectile projectile) {
            // Removes any simulatedBodies entry for the projectile before the base call.
            if (simulatedBodies.ContainsKey(projectile)) simulatedBodies.Remove(projectile);
            base.TryUnregisterProjectile(projectile);
        }

        public UnityEngine.Collider[] CopyColliders(Transform rootTransform, Collider[] rbCharacterColliders, GameObject srb)
        {
            List<Collider> copiedColliders = new List<Collider>();
            foreach (var collider in rbCharacterColliders)
            {
                Collider newCol = CopyCollider(collider, srb);
                if (newCol == null) continue;
                // Each returned collider is placed so its local pose under its parent matches the
                // source's pose relative to rootTransform; a null result is skipped and not
                // counted.
                newCol.transform.localPosition = rootTransform.InverseTransformPoint(collider.transform.position);
                newCol.transform.localRotation = Quaternion.Inverse(rootTransform.rotation) * collider.transform.rotation;
                copiedColliders.Add(newCol);
            }

            IngameDebugConsole.DebugLogConsole.Log(string.Format("Copied {0} colliders.", copiedColliders.Count));
            return copiedColliders.ToArray();
        }

        public UnityEngine.Collider CopyCollider(Collider source, GameObject destination)
        {
            return null;
        }

        public Rigidbody CopyRigidbody(Rigidbody source, GameObject destination)
        {
            return null;
        }
    }

    /// <summary>
    /// Tuning for ApplyFriction: Friction and AngularFriction scale values down by rate times
    /// deltaTime each step, and the two minimum fields are subtracted toward zero per second of
    /// deltaTime.
    /// </summary>
    [Serializable]
    public struct SpacePlatformData {
        public float Mass;                    // mass
        public float Friction;                // friction 
        public float MinVelocityFriction;
        public float AngularFriction;         // angular momentum dampening
        public float MinAngularVelocityFriction;

        public SpacePlatformData(float mass, float friction, float minVelocityFriction, float angularFriction, float minAngularVelocityFriction) {
            Mass = mass;
            Friction = friction;
            MinVelocityFriction = minVelocityFriction;
            AngularFriction = angularFriction;
            MinAngularVelocityFriction = minAngularVelocityFriction;
        }
    }
}
