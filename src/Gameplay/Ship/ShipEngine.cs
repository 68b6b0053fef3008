/*
 * Turns named thrust and torque inputs into rigidbody forces on the ship. Callers write vectors
 * into ThrustInputs and TorqueInputs under keys such as UserInput, BoosterInput and
 * SilentModeInput. CalculateInputSum, repeated from Start, sums and clamps each dictionary and,
 * unless cruise control is on, hands the results to ApplyForce and ApplyTorque. These scale each
 * axis by the headroom to the platform's maximum velocity and by mass, while FixedUpdate applies
 * debug input for player-controlled ships.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Ship.Modules;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.Ship
{
    public partial class ShipEngine : CellModule
    {
        public SpacePlatforms.MovingSpacePlatform ShipMovementController;

        /// <summary>
        /// The two booster nozzles; a canister in either boosts the ship.
        /// </summary>
        public BoosterNozzle boosterNozzle;
        public BoosterNozzle boosterNozzle2;

        /// <summary>
        /// Keyed by source so each input can be replaced or removed on its own; only their clamped
        /// sum is applied.
        /// </summary>
        public Dictionary<string, Vector3> ThrustInputs = new ();
        public Dictionary<string, Vector3> TorqueInputs = new ();

        /// <summary>
        /// Per-axis base and booster power; ShipAutoTilt reads these to size its lean.
        /// </summary>
        public Vector3 EngineThrustPower = new Vector3(10f,10f,10f);
        public Vector3 EngineTorquePower = new Vector3(0.05f,0.05f,0.05f);
        public Vector3 BoosterThrustPower = new Vector3(10f,10f,10f);
        public Vector3 BoosterTorquePower = new Vector3(0.05f,0.05f,0.05f);
        public PipModifiableFloat EnginePower;
        public ModifiableFloat ForwardPower;
        public ModifiableFloat StrifePower;
        public ModifiableFloat ElevationPower;
        public ModifiableFloat YawPower;

        [NonSerialized]
        public Vector3 AppliedThrust;
        [NonSerialized]
        public Vector3 AppliedTorque;

        public float SilentModeMultiplier=0.5f;
        public SilentModeState silentMode = SilentModeState.Inactive;

        public bool boosted = false;

        public System.Action OnBoostedStateChanged;

        public bool userInputsThrust;
        public bool userInputsTorque;

        /// <summary>
        /// Reads the named flight axes only while the last SetThrustInput was non-zero: x
        /// Horizontal, y Elevation, z Vertical, matching ApplyForce's strafe, elevation and
        /// forward.
        /// </summary>
        public Vector3 PlayerInputThrust => userInputsThrust
            ? new Vector3(FlightControlsHandler.GetOrCreateInput("Horizontal"),
                FlightControlsHandler.GetOrCreateInput("Elevation"),
                FlightControlsHandler.GetOrCreateInput("Vertical"))
            : Vector3.zero;

        public Vector3 PlayerInputTorque => userInputsTorque
            ? new Vector3(FlightControlsHandler.GetOrCreateInput("Pitch"),
                FlightControlsHandler.GetOrCreateInput("Yaw"),
                FlightControlsHandler.GetOrCreateInput("Roll"))
            : Vector3.zero;

        /// <summary>
        /// Written by PilotAid each physics step; while true CalculateInputSum applies nothing.
        /// </summary>
        [NonSerialized]
        public bool CruiseControlActive = false;

        /// <summary>
        /// True while either nozzle's canister is not judged destroyed by Sirenix's check.
        /// </summary>
        public bool IsBoosted => Sirenix.Serialization.UnitySerializationUtility.
                                     GuessIfUnityObjectIsDestroyed(boosterNozzle.CurrentFuelCanister) == false ||
                                 Sirenix.Serialization.UnitySerializationUtility.
                                     GuessIfUnityObjectIsDestroyed(boosterNozzle2.CurrentFuelCanister) == false;

        public bool debugInputActive;
        public Vector3 DebugThrust;
        public Vector3 DebugTorque;

        public override void Awake()
        {
            base.Awake();
            // Created at zero; Start's SilentModeChange(Inactive) then removes them.
            ThrustInputs["SilentModeInput"]=Vector3.zero;
            TorqueInputs["SilentModeInput"]=Vector3.zero;
            EnginePower ??= new PipModifiableFloat();

            // Registers each axis at 0; the names must match those read by PlayerInputThrust and
            // PlayerInputTorque.
            FlightControlsHandler.AddInput("Horizontal", 0);
            FlightControlsHandler.AddInput("Vertical", 0);
            FlightControlsHandler.AddInput("Elevation", 0);
            FlightControlsHandler.AddInput("Pitch", 0);
            FlightControlsHandler.AddInput("Roll", 0);
            FlightControlsHandler.AddInput("Yaw", 0);

            // Left unnetworked here; VoidJumpInterdiction sets it to true on the master client.
            ShipMovementController.isNetworkedObject = false;
            ShipMovementController.specialEffectScaleX = 0;
            ShipMovementController.specialEffectScaleY = 0;
            ShipMovementController.specialEffectScaleZ = 0;
            ShipMovementController.visualTiltScaler = 2;
        }

        public override void Start()
        {
            base.Start();

            SilentModeChange(SilentModeState.Inactive);
            
            // Starts at once and repeats every PhysicsRefresh seconds, separately from
            // FixedUpdate.
            InvokeRepeating(nameof(CalculateInputSum), 0,PhysicsUtility.PhysicsRefresh);
        }

        /// <summary>
        /// The new state is taken only when neither nozzle holds a canister, so silent mode cannot
        /// change while boosted. Either way the inputs follow the current state: multiplier 0.5 and
        /// velocity (0,0,1) store a thrust input of (0,0,0.5), measured at the time of this call.
        /// </summary>
        public void SilentModeChange(SilentModeState obj)
        {
            if (Sirenix.Serialization.UnitySerializationUtility.GuessIfUnityObjectIsDestroyed(
                        boosterNozzle.CurrentFuelCanister) &&
                Sirenix.Serialization.UnitySerializationUtility.GuessIfUnityObjectIsDestroyed(
                        boosterNozzle2.CurrentFuelCanister))
            {
                silentMode = obj;
            }

            if (silentMode == SilentModeState.Active)
            {
                ThrustInputs["SilentModeInput"]=ShipMovementController.currentVelocity*SilentModeMultiplier;
                TorqueInputs["SilentModeInput"]=ShipMovementController.currentAngularVelocity*SilentModeMultiplier;
            }
            else
            {
                ThrustInputs.Remove("SilentModeInput");
                TorqueInputs.Remove("SilentModeInput");
            }
        }

        public void SetInput(Vector3 thrust, Vector3 torque)
        {
            SetThrustInput(thrust);
            SetYawTorqueInput(torque.y);
        }

        /// <summary>
        /// Reads the first nozzle's canister, which must be present; listeners hear of the change
        /// after the inputs are set.
        /// </summary>
        public void SetBooster()
        {
            boosted=true;
            timesThrusterBoosterActivated++;
            ThrustInputs["BoosterInput"] = boosterNozzle.CurrentFuelCanister.Data.FuelProperties.ForwardThrust;
            TorqueInputs["BoosterInput"] = boosterNozzle.CurrentFuelCanister.Data.FuelProperties.AngularThrust;
            
            OnBoostedStateChanged?.Invoke();
        }

        public void ClearBooster()
        {
            boosted=false;
            timesThrusterBoosterDeactivated++;
            ThrustInputs.Remove("BoosterInput");
            TorqueInputs.Remove("BoosterInput");

            OnBoostedStateChanged?.Invoke();
        }

        public void SetThrustInput(Vector3 thrust)
        {
            // A zero vector clears the flag, but the UserInput entry is still stored.
            userInputsThrust = thrust != Vector3.zero;
            ThrustInputs["UserInput"]=thrust;
        }

        public void SetYawTorqueInput(float torque)
        {
            // SetInput passes only the yaw part of its torque here; pitch and roll are dropped.
            userInputsTorque = torque != 0;
            TorqueInputs["UserInput"] = new Vector3(0, torque, 0);
        }

        /// <summary>
        /// Clears only the flags, so the PlayerInput properties read zero; the UserInput entries
        /// stay and still count in the sums.
        /// </summary>
        public void ZeroOutInput()
        {
            userInputsThrust = false;
            userInputsTorque = false;
        }

        public override void FixedUpdate()
        {
            if(!GetComponent<NetControllableShip>().playerControlled) return;

            if (debugInputActive)
            {
                // Inside this branch the condition is true, so thrust is 0.25 per axis and torque
                // 0.0625 per axis.
                DebugThrust = debugInputActive ? Vector3.one * 0.25f : Vector3.zero;
                DebugTorque = DebugThrust*0.25f;
            }
            else
            {
                DebugThrust = Vector3.zero;
                DebugTorque = Vector3.zero;
            }
            
            AppliedThrust = DebugThrust;
            AppliedTorque = DebugTorque;
            ApplyForce();
            ApplyTorque();
        }

        public void CalculateInputSum()
        {
            UnityEngine.Profiling.Profiler.BeginSample($"{name}-{GetType()}.Calculate Input Sum");

            {
                var thrust = InputSum(ThrustInputs);

                // A NaN on any thrust axis skips both force and torque for this tick.
                if (CruiseControlActive == false && float.IsNaN(thrust.x) == false && float.IsNaN(thrust.y) == false && float.IsNaN(thrust.z) == false)
                {
                    AppliedThrust = thrust;
                    ApplyForce();
                    AppliedTorque = InputSum(TorqueInputs);
                    ApplyTorque();
                }
            }

            UnityEngine.Profiling.Profiler.EndSample();
        }
        
        public void ApplyForce()
        {
            UnityEngine.Profiling.Profiler.BeginSample($"{name}-{GetType()}.ApplyForce");

            Vector3 thrust = AppliedThrust;

            // Each axis is scaled by max minus current in that axis, then by mass, then divided by
            // positionalInertia when positive: input z 1, max 20, current 15, mass 100, inertia 2
            // give 250 on z. Once current passes max the headroom is negative and the force
            // reverses.
            var forwardDif = ShipMovementController.maximumVelocity.z - ShipMovementController.currentVelocity.z;
            var strifeDif = ShipMovementController.maximumVelocity.x - ShipMovementController.currentVelocity.x;
            var elevationDif = ShipMovementController.maximumVelocity.y - ShipMovementController.currentVelocity.y;

            thrust = new Vector3(
                thrust.x * strifeDif,
                thrust.y * elevationDif,
                thrust.z * forwardDif)
                     * ShipMovementController.Rigidbody.mass;
            
            if (ShipMovementController.positionalInertia > 0.0f)
            {
                thrust.x /= ShipMovementController.positionalInertia;
                thrust.y /= ShipMovementController.positionalInertia;
                thrust.z /= ShipMovementController.positionalInertia;
            }

            ShipMovementController.Rigidbody.AddRelativeForce(thrust, ShipMovementController.ForceMode);
            ShipMovementController.linearThrust = thrust;
            
            UnityEngine.Profiling.Profiler.EndSample();
        }

        public void ApplyTorque()
        {
            UnityEngine.Profiling.Profiler.BeginSample($"{name}-{GetType()}.ApplyTorque");
            Vector3 torque = AppliedTorque;

            var yawDif = ShipMovementController.maximumAngularVelocity.y - ShipMovementController.currentAngularVelocity.y;
            var pitchDif = ShipMovementController.maximumAngularVelocity.x - ShipMovementController.currentAngularVelocity.x;
            var rollDif = ShipMovementController.maximumAngularVelocity.z - ShipMovementController.currentAngularVelocity.z;

            // Axes map x pitch, y yaw, z roll with a 0.1 factor: yaw input 0.5, headroom 1 and
            // mass 100 give 5 before inertia.
            torque = new Vector3(
                0.1f * pitchDif * torque.x,
                0.1f * yawDif * torque.y,
                0.1f * rollDif * torque.z) * ShipMovementController.Rigidbody.mass;

            // NaN axes are zeroed before division, and the whole torque is checked again before it
            // is applied.
            torque.x = float.IsNaN(torque.x) ? 0.0f : torque.x;
            torque.y = float.IsNaN(torque.y) ? 0.0f : torque.y;
            torque.z = float.IsNaN(torque.z) ? 0.0f : torque.z;

            if (ShipMovementController.rotationalInertia > 0.0f)
            {
                torque.x /= ShipMovementController.rotationalInertia;
                torque.y /= ShipMovementController.rotationalInertia;
                torque.z /= ShipMovementController.rotationalInertia;
            }

            if (float.IsNaN(torque.x)==false && float.IsNaN(torque.y) == false && float.IsNaN(torque.z) == false)
            {
                ShipMovementController.Rigidbody.AddRelativeTorque(torque, ShipMovementController.ForceMode);
                ShipMovementController.rotateThrust = torque;
            }

            UnityEngine.Profiling.Profiler.EndSample();
        }

        /// <summary>
        /// Sums then clamps each axis to ±1: UserInput z 1 plus BoosterInput z 0.8 give 1.8,
        /// applied as 1; an empty dictionary gives zero.
        /// </summary>
        public Vector3 InputSum(Dictionary<string, Vector3> inputs)
        {
            var vectorSum = new Vector3(0, 0, 0);

            foreach (var input in inputs.Values)
                vectorSum += input;

            vectorSum.x = Mathf.Clamp(vectorSum.x, -1, 1);
            vectorSum.y = Mathf.Clamp(vectorSum.y, -1, 1);
            vectorSum.z = Mathf.Clamp(vectorSum.z, -1, 1);

            return vectorSum;
        }
        
        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            base.OnPhotonSerializeView(stream, info);
        }
        
        public override void OnDestroy()
        {
            base.OnDestroy();

            DeactivateDebugInput();
        }

        public void ActivateDebugInput()
        {
            debugInputActive = true;
        }

        public void DeactivateDebugInput()
        {
            debugInputActive=false;
        }

        /// <summary>
        /// Normalising (1,1,1) gives about 0.144 thrust and −0.0577 torque per axis; FixedUpdate
        /// sets DebugThrust itself, so these are replaced on the next physics step.
        /// </summary>
        public void UpdateDebugInput()
        {
            if (debugInputActive)
            {
                DebugThrust =Vector3.one.normalized*0.25f;
                DebugTorque =-Vector3.one.normalized*0.1f;
            }
            else
            {
                DebugThrust = Vector3.zero;
                DebugTorque = Vector3.zero;
            }
        }
    }
}
