/*
 * Runs a central ship computer module whose on/off state comes from a homunculus carryable and
 * from ship power. Start runs the base module setup, then starts a coroutine. One frame later, the
 * coroutine subscribes to the module's first child socket and to the first power system fed by
 * powerProvider. Acquire and remove events on that socket link or unlink the homunculus and turn
 * the module off. A docked homunculus with power present makes it call UpdateOn. Power coming back
 * re-runs the acquire path for whatever the socket already holds.
 */
using SYSALIN.Objects;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game;
using SYSALIN.Ship.Hull;
using Gameplay.Carryables;
using Gameplay.Power;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public partial class CentralShipComputerModule : CellModule
    {
        [SerializeField]
        public PowerProvider powerProvider;
        // usual setup is central computer > power bus > other modules

        public PowerSystem ControlledPowerSystem;

        /// <summary>
        /// Set by OnAcquireCarryable and cleared by OnRemoveCarryable; HasHomunculusPayload reads
        /// it.
        /// </summary>
        public CarryablesSocket HomunculusSocket;

        public override void EnterStateOff() {
            
        }

        public override void EnterStateOn(){
            
        }


        public override void Start()
        {
            base.Start();

            StartCoroutine(TurnOnShipDelayed());
        }

        public IEnumerator TurnOnShipDelayed() {
            yield return 0; // to let sockets initialize before turning on
            
            // GetComponentInChildren returns the first socket found, and the later lookups repeat
            // the same call, so all of them resolve the same socket.
            CarryablesSocket socket = GetComponentInChildren<CarryablesSocket>();
            socket.OnAcquireCarryable += OnAcquireCarryable;
            socket.OnRemoveCarryable += OnRemoveCarryable;
            // The computer's own on/off state never changes (EnterStateOn/Off are empty), so it
            // follows the power of the system its provider feeds.
            powerProvider.ConnectedPowerSystems[0].OnPowerChange += OnPowerStateChange;
            if (socket.Payload != null)
            {
                // A payload placed before the subscription raised no event, so the handler is
                // called by hand; the carrier arguments are passed as null because the handler
                // does not read them.
                OnAcquireCarryable(null, socket.Payload, null);
            }

            yield break;
        }

        public void OnPowerStateChange(bool isPowered)
        {
            // Only the master client reacts to power changes.
            if (SpaceShipManager.IsMasterClient == false)
            {
                return;
            }
            
            //restored power after full power loss?
            if (isPowered == true)
            {
                CarryablesSocket socket = GetComponentInChildren<CarryablesSocket>();
                if (socket.Payload != null)
                {
                    OnAcquireCarryable(null, socket.Payload, null);
                }
            }
        }

        public bool ValidateTurnOn(bool isOn, bool toOn)
        {
            Log.Error($"Computer Wants To Turn {(toOn ? "ON": "OFF")}");
          
            
            // Returns toOn unchanged, so it never blocks a switch; it only logs the request.
            return toOn;
        }

        public void OnRemoveCarryable(ICarrier carrier, CarryableObject carryable)
        {
            // Matching is by name substring, so any carryable whose name contains "Homunculus"
            // takes this path.
            if (carryable.carryableName.Contains("Homunculus"))
            {
                HomunculusSocket = null;
                
                //inform homunculus that it has no computer
                CarryableAiHomunculus homunculus = carryable.GetComponent<AlwaysSpawnedItem>().InnerCarryable as CarryableAiHomunculus;
                // The `as` cast yields null when the inner carryable is not a
                // CarryableAiHomunculus.
                homunculus.ControlComputerIfValidPayload = null;
                
                TurnOff();
            }
        }

        public void OnAcquireCarryable(ICarrier carrier, CarryableObject carryable, ICarrier __)
        {
            if (carryable.carryableName.Contains("Homunculus"))
            {
                //unfortunately this only triggers once before broken status is determined, so sadly some checking bits get moved around

                
                HomunculusSocket = GetComponentInChildren<CarryablesSocket>();
                var homunculus = carryable.GetComponent<AlwaysSpawnedItem>().InnerCarryable as CarryableAiHomunculus;
                homunculus.ControlComputerIfValidPayload = this;
                
                // For example, with a docked homunculus but CurrentPower 0, the else branch runs
                // and the module is turned off; once power returns, OnPowerStateChange repeats
                // this check.
                if (HasHomunculusPayload() && homunculus.stateMachine.state == CarryableAiHomunculusState.Docked && powerProvider.ConnectedPowerSystems[0].CurrentPower > 0)
                {
                    if (GameSettings.fasterStart) {
                        UpdateOn();
                    }
                    else {
                        StartCoroutine(cGame());
                    }
                }
                else
                {
                    homunculus.BroadcastChangeState();
                    TurnOff();
                }
            }
        }

        public bool HasHomunculusPayload(bool throwWarning = true)
        {
            // A locked payload counts as absent; passing false for throwWarning suppresses the
            // log.
            if (HomunculusSocket == null || HomunculusSocket.Payload == null || HomunculusSocket.Payload.IsLocked == true || HomunculusSocket.Payload.carryableName.Contains("Homunculus") == false)
            {
                if(throwWarning)
                    Log.Warning($"Computer tried to access homunculus, but socket is empty, the socket is null, the carryable is null, the carryable is locked, OR is not an NPC Homunculus");
                return false;
            }

            return true;
        }

        
    }
}
