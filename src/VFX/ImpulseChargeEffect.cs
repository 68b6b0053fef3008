/*
 * Drives an NPC ship's thruster visuals and its jump-charge cues. Initialize accepts only a
 * non-player SpaceCraft. It records each thruster's original Z scale, subscribes to route-state
 * events and to the player's ChargingJump and EngagingJump events, then evaluates the jumper's
 * current state once. Each frame, Update takes a strength from the ship's vertical velocity, or
 * from time since charging began while a charge is in progress, squares it, and rescales and
 * recolours the thrusters only when the value changed. The jump handlers switch a diode and the
 * sector's interceptor flag, and may play departure sound and buildup particles.
 */
using System.Collections.Generic;
using Client;
using SYSALIN.Client.Ship.Views;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using FMODUnity;
using Gameplay.NPC.AI;
using UnityEngine;
using static VFX.VisualEffectUtils;

namespace VFX
{
    public class ImpulseChargeEffect : MonoBehaviour
    {
        public const string COLOR_PROPERTY = "_Color";
        /// <summary>
        /// Cached once per instance and passed to SetThrusterMaterialEffect on every thruster
        /// update, so the shader property is not looked up by name each frame.
        /// </summary>
        public readonly int COLOR_PROPERTY_ID = Shader.PropertyToID(COLOR_PROPERTY);

        /// <summary>
        /// Per-thruster record built in Initialize. Keeping the starting Z scale lets each update
        /// multiply from a fixed base instead of compounding on the last scale.
        /// </summary>
        [System.Serializable]
        public class ThrusterMeshData
        {
            public MeshRenderer Render;
            public Transform Transform;
            /// <summary>
            /// Base for the stretch: with an original Z of 2 and a squared strength of 0.25, the
            /// thruster's Z scale becomes 0.5.
            /// </summary>
            public float OriginalZScale;
        }

        [SerializeField] public Transform[] thrusters;
        [SerializeField] public ParticleSystem jumpBuildupVfx;
        [SerializeField] public float jumpBuildupOffset;
        [SerializeField] public float jumpBuildupDelay;
        [SerializeField] public Diode diode;
        [SerializeField] public StudioEventEmitter departSfx;
        [SerializeField] public float departSfxPreDelay;
        [SerializeField][ColorUsage(true, true)] public Color offColor;
        [SerializeField][ColorUsage(true, true)] public Color onColor;
        /// <summary>
        /// Sampled with the Y component of the ship mover's velocity while no jump charge is
        /// running.
        /// </summary>
        [SerializeField] public AnimationCurve velocityThrusterAnimation;
        /// <summary>
        /// Sampled with the elapsed time since jumpChargeStartTimestamp. That field is an int, so
        /// the time input advances in whole seconds.
        /// </summary>
        [SerializeField] public AnimationCurve jumpThrusterAnimation;

        public SpaceCraft _spaceCraft;
        public OrbitObject _jumper;
        public VoidJumpInstanceData jumpInstanceData;
        public NpcShipMover _shipMover;
        public List<ThrusterMeshData> _thrusterMeshData;
        public bool _jumpChargeInProgress;
        public float _thrustStrength;
        /// <summary>
        /// Last value written to the thrusters. It starts at 0, so the first non-zero strength is
        /// applied.
        /// </summary>
        public float _lastThrustStrength;
        public bool _chargedInActiveSector;
        /// <summary>
        /// Set only at the end of a successful Initialize. Components disabled early for a wrong
        /// jumper or the player ship keep it false.
        /// </summary>
        public bool _isInitialized;
        /// <summary>
        /// Reset by both jump events, so the jump curve restarts from time 0 at charge start and
        /// again at engage.
        /// </summary>
        public int jumpChargeStartTimestamp;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void Start()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void Update()
        {
            // Before Initialize, _shipMover and _thrusterMeshData are not set, so the frame is
            // skipped.
            if (!_isInitialized)
                return;

            var newThrustStrength =
                _jumpChargeInProgress ? GetJumpChargeStrength() : GetVelocityStrength();
            // Squaring softens low values within 0..1: 0.5 becomes 0.25 and 1 stays 1. A negative
            // curve value becomes positive.
            newThrustStrength = Mathf.Pow(newThrustStrength, 2);

            // Exact float comparison. Identical frames skip all renderer and transform writes.
            if (_lastThrustStrength != newThrustStrength)
            {
                UpdateThrusters(newThrustStrength);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void Initialize(OrbitObject jumper)
        {
            // A jumper that is not a SpaceCraft disables the component and leaves _isInitialized
            // false.
            if (jumper is not SpaceCraft spaceCraft)
            {
                enabled = false;
                return;
            }
            _spaceCraft = spaceCraft;
            // The as-cast leaves _shipMover null when the mover is not an NpcShipMover.
            _shipMover = _spaceCraft.Mover as NpcShipMover;
            _jumper = jumper;

            // The player's own ship gets no thruster or diode handling.
            if (_spaceCraft.IsPlayerShip)
            {
                enabled = false;
                return;
            }

            _thrusterMeshData = new List<ThrusterMeshData>();
            foreach (var thruster in thrusters)
            {
                // GetComponentInChildren also checks the thruster transform itself before its
                // children.
                var renderer = thruster.GetComponentInChildren<MeshRenderer>();
                var thrusterData = new ThrusterMeshData();
                thrusterData.Render = renderer;
                thrusterData.Transform = thruster;
                thrusterData.OriginalZScale = thruster.localScale.z;
                _thrusterMeshData.Add(thrusterData);
            }

            // Clears the flag on the player's current sector first. The state evaluation below may
            // set it again on the diode's sector.
            Game.Instance.Player.ActiveSector.NpcInterceptorPresent = false;

            GameControl.RouteData.OnJumperStateChanged += OnJumperStateChanged;
            Game.Instance.Player.ChargingJump += OnJumpChargingStarted;
            Game.Instance.Player.EngagingJump += OnJumpEngaged;

            // Runs the handler once right away, so a jump already under way lights the diode
            // without waiting for the next route event.
            OnJumperStateChanged(GameControl.RouteData.GetDataForJumper(_jumper));
            _isInitialized = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void Dispose()
        {
            // Removes the same three handlers that Initialize adds. Removing a handler that was
            // never added has no effect.
            GameControl.RouteData.OnJumperStateChanged -= OnJumperStateChanged;
            Game.Instance.Player.ChargingJump -= OnJumpChargingStarted;
            Game.Instance.Player.EngagingJump -= OnJumpEngaged;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void OnJumperStateChanged(VoidJumpInstanceData jumpData)
        {
            // The route event fires for every jumper, so other objects' state changes are ignored.
            if (jumpData.JumperOrbitId != _jumper.Id)
            {
                return;
            }

            bool withinDiodeRange = false;
            Gameplay.Location.Location playerLocation = Game.Instance.Player.Location.GetLocationByComponent<Gameplay.Location.Location>();

            if (jumpData.IsFirstLeg)
            {
                Gameplay.Location.Location origin = _jumper.Location.GetLocationByComponent<Gameplay.Location.Location>();
                // On the first leg, the player counts as in range within twice the diode sector's
                // radius of the jumper's origin. For example, a radius of 500 allows a distance of
                // up to 1000.
                withinDiodeRange = Vector3.Distance(origin.transform.position, playerLocation.transform.position) <= (diode.sector.SectorRadius * 2);
            }
            else
            {
                TransitLane currentTransitLane = jumpData.GetCurrentLane();

                // With no current lane there is nothing to compare, and the diode is left as it
                // is.
                if (currentTransitLane == null)
                {
                    return;
                }

                Gameplay.Location.Location origin = currentTransitLane.FromNode.transform.GetComponentInParent<Gameplay.Location.Location>();
                Gameplay.Location.Location destination = currentTransitLane.ToNode.transform.GetComponentInParent<Gameplay.Location.Location>();

                // On later legs, range is decided only by whether the player is at either end
                // location of the current lane.
                withinDiodeRange = playerLocation == origin || playerLocation == destination;
            }

            // This handler only switches the diode on. It is switched off in OnJumpEngaged.
            if (withinDiodeRange)
            {
                diode.ToggleDiode(true);
                diode.sector.NpcInterceptorPresent = true;
                _chargedInActiveSector = true;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void OnJumpChargingStarted()
        {
            _jumpChargeInProgress = true;
            // The flag is cleared first and set again below only when a previous void system
            // exists.
            diode.sector.NpcInterceptorPresent = false;
            jumpInstanceData = GameControl.RouteData.GetCurrentJumpDataByObjectId(_jumper.Id);
            jumpChargeStartTimestamp = GameControl.Instance.ElapsedSeconds;

            // Without a previous system, the diode is left unchanged and no sound or particles
            // play.
            if (!jumpInstanceData.TryGetPreviousVoidSystem(out var previousSystem))
            {
                return;
            }

            diode.ToggleDiode(true);
            diode.sector.NpcInterceptorPresent = true;

            // The departure sound and buildup particles play only when the player is in the system
            // the jumper is leaving.
            if (Game.Instance.Player.ActiveSector == previousSystem)
            {
                departSfx.Play();
                // Points the particle system's forward axis at the passthrough gate for this jump.
                jumpBuildupVfx.transform.LookAt(previousSystem.GetPassthroughGate(jumpInstanceData.TransitGateId).transform);
                jumpBuildupVfx.gameObject.SetActive(true);
                jumpBuildupVfx.Play();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void OnJumpEngaged()
        {
            // Clearing this returns Update to the velocity curve.
            _jumpChargeInProgress = false;
            diode.ToggleDiode(false);
            diode.sector.NpcInterceptorPresent = false;
            jumpInstanceData = GameControl.RouteData.GetCurrentJumpDataByObjectId(_jumper.Id);
            jumpChargeStartTimestamp = GameControl.Instance.ElapsedSeconds;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public float GetVelocityStrength()
        {
            var yVelocity = _shipMover.GetVelocity();
            return velocityThrusterAnimation.Evaluate(yVelocity.y);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public float GetJumpChargeStrength()
        {
            // With no jump data the strength is 0, which squares to 0 and collapses every
            // thruster's Z scale to zero with only the off colour.
            if (jumpInstanceData == null)
                return 0;
            return
                jumpThrusterAnimation.Evaluate(GameControl.Instance.ElapsedSeconds -
                                                  jumpChargeStartTimestamp);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public void UpdateThrusters(float value)
        {
            foreach (var thrusterData in _thrusterMeshData)
            {
                SetThrusterScaleEffect(value, thrusterData.Transform, thrusterData.OriginalZScale);
                SetThrusterMaterialEffect(value, thrusterData.Render, offColor, onColor, COLOR_PROPERTY_ID);
            }

            // Stored after all thrusters are written, so Update compares against the value
            // actually shown.
            _lastThrustStrength = value;
        }
    }
}
