/*
 * Coordinates all of the ship's thruster boosters, which register themselves. It tracks the one
 * that is discharging as _activeThrusterBooster. A local activate press checks for a charged
 * booster and asks the master client, through the Pun companion, to fire one. The chosen booster
 * reaches ApplyThrusterBooster on every client, which starts its discharge and a coroutine that
 * boosts the ship engine for the duration. Void-jump state changes start or end the active
 * booster's discharge, and loss of power on the active booster ends it.
 */
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Network;
using SYSALIN.Ship.Abilities;
using SYSALIN.Ship.Hull;
using Cinemachine;
using DG.Tweening;
using Gameplay.Atmosphere;
using Gameplay.Ship;
using Gameplay.Ship.VoidJump;
using Newtonsoft.Json;
using Opsive.Shared.Events;
using Opsive.Shared.Input;
using Opsive.Shared.Utility;
using Opsive.UltimateCharacterController.Objects;
using Opsive.UltimateCharacterController.Traits.Random;
using Photon.Pun;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using SYSALIN.Utils;

namespace SYSALIN.Ship.Modules
{
    using UnityEngine;
    using System;

    public partial class ThrusterBoosterController : EngineComponent
    {
        /// <summary>
        /// Set when a booster is fired, or recomputed by UpdateThrusterBoosterState as the first
        /// discharging booster; null when none discharges.
        /// </summary>
        [HideInInspector] public ThrusterBooster _activeThrusterBooster;

        // Event that fires when a thruster booster is triggered
        public System.Action<float> OnBoosterTriggeredLocal;
        public System.Action onBoosterEnded;

        public System.Action OnBoosterFired;
        public System.Action<ThrusterBooster> OnBoosterAdded;
        public System.Action<ThrusterBooster> OnBoosterRemoved;

        /// <summary>
        /// Holds the view-bus subscription made in Start; disposing it in OnDestroy releases it.
        /// </summary>
        public readonly AutoUnsubscribeCollection _listeners = new();
        public List<ThrusterBooster> _thrusterBoosters = new();
        public SilentModeState _silentModeState;
        public int _thrusterBoosterUsed;
        public Gameplay.Ship.VoidJump.VoidJumpSystem voidJumpSystem;
        /// <summary>
        /// The state kind received last, which JUMP_COMPLETE uses to tell how the jump ended; null
        /// before the first state arrives.
        /// </summary>
        public Gameplay.Ship.VoidJump.VoidJumpStateKind? lastReceivedJumpState;

        public List<ThrusterBooster> ThrusterBoosters => _thrusterBoosters;

        public int TotalThrusterBoosterUsed
        {
            get
            {
                return _thrusterBoosterUsed;
            }
        }


        public void Start()
        {
            // With no bus instance yet, the subscription is skipped without error.
            SYSALIN.Client.ViewEventBus.Instance?.OnThrusterBoostActivatePressed.Subscribe(OnThrusterBoostActivatePressed, _listeners);
            var cell = GetComponentInParent<Cell>();
            // Needs a Cell parent whose room has a void-jump system; the handler is removed again
            // in OnDestroy.
            voidJumpSystem = cell.room.GetVoidJumpSystem();
            voidJumpSystem.OnVoidJumpStateEnter += ShipJumpStateChanged;
        }

        public void OnDestroy()
        {
            voidJumpSystem.OnVoidJumpStateEnter -= ShipJumpStateChanged;
            _listeners.Dispose();
        }


        public void ShipJumpStateChanged(VoidJumpState jumpState)
        {
            // The switch is on a nullable kind, so a null state matches no case but still updates
            // lastReceivedJumpState below.
            switch (jumpState?.StateKind)
            {
                case VoidJumpState.JUMP_VISION_ON:
                    if (_activeThrusterBooster)
                    {
                        // Jump vision switching on puts the active booster into Discharging,
                        // whatever state it was in.
                        _activeThrusterBooster.ChangeState(ThrusterBoosterState.Discharging);
                    }

                    break;
                case VoidJumpState.CHARGING_ENCOUNTER_ANIMATION:
                    
                    break;
                // An encounter ends a running discharge in Cooldown, then rescans for the active
                // booster, which clears it unless another booster discharges.
                case VoidJumpState.CHARGING_ENCOUNTER:
                    if (_activeThrusterBooster && _activeThrusterBooster.State == ThrusterBoosterState.Discharging)
                    {
                        _activeThrusterBooster.ChangeState(ThrusterBoosterState.Cooldown);
                    }

                    UpdateThrusterBoosterState();
                    break;
                case VoidJumpState.JUMP_ANIMATION:
                    break;
                // The end of jump vision ends the discharge the same way as an encounter.
                case VoidJumpState.JUMP_VISION_OFF:
                    if (_activeThrusterBooster && _activeThrusterBooster.State == ThrusterBoosterState.Discharging)
                    {
                        _activeThrusterBooster.ChangeState(ThrusterBoosterState.Cooldown);
                    }

                    UpdateThrusterBoosterState();
                    break;
                case VoidJumpState.BACK_TO_NORMAL_ANIMATION:
                    break;
                case VoidJumpState.JUMP_COMPLETE:
                    // A jump that completes right after an encounter, a return-to-normal step or
                    // the void map puts the active booster into Cooldown, whatever its state.
                    if ((lastReceivedJumpState == VoidJumpState.CHARGING_ENCOUNTER
                         || lastReceivedJumpState == VoidJumpState.BACK_TO_NORMAL_ANIMATION
                         || lastReceivedJumpState == VoidJumpState.BACK_TO_NORMAL_ANIMATION_END
                         || lastReceivedJumpState == VoidJumpState.OPEN_VOID_MAP)
                        && _activeThrusterBooster)
                    {
                        _activeThrusterBooster.ChangeState(ThrusterBoosterState.Cooldown);
                    }
                    
                    break;
            }

            // Recorded after the switch, so the JUMP_COMPLETE check compares against the state
            // before this one.
            lastReceivedJumpState = jumpState?.StateKind;
        }

        public void Update()
        {
            if (!_activeThrusterBooster)
                return;

            var engine = _activeThrusterBooster;

            if (engine.State == ThrusterBoosterState.Discharging)
            {
                // Each frame of a discharge rechecks power, so a booster that loses power
                // mid-boost drops into Cooldown.
                _activeThrusterBooster.UpdateFeedback();

                return;
            }
        }
        
        public bool HasActiveBooster()
        {
            return _activeThrusterBooster && _activeThrusterBooster.State == ThrusterBoosterState.Discharging;
        }

        public void Register(ThrusterBooster thrusterBooster)
        {
            // A second registration is ignored, so the list and OnBoosterAdded stay at one per
            // booster.
            if (_thrusterBoosters.Contains(thrusterBooster))
                return;

            _thrusterBoosters.Add(thrusterBooster);
            OnBoosterAdded?.Invoke(thrusterBooster);

            UpdateThrusterBoosterState();
        }

        public void Unregister(ThrusterBooster thrusterBooster)
        {
            // Removing a booster shifts the later indices, and ApplyBoosterInternal picks boosters
            // by the index the master sends.
            _thrusterBoosters.Remove(thrusterBooster);
            // Fires even when the booster was never in the list.
            OnBoosterRemoved?.Invoke(thrusterBooster);

            UpdateThrusterBoosterState();
        }

        public void OnModulePowerStatusChanged(CellModule module, bool powered) => UpdateBoosters();

        /// <summary>
        /// A booster that loses its power while it fires cuts the boost.
        /// </summary>
        public void UpdateBoosters()
        {
            // Ends the boost through RemoveThrusterBoosterEffect, which raises onBoosterEnded,
            // moves the booster to Cooldown and clears the active reference.
            if (HasActiveBooster() && !_activeThrusterBooster.IsPowered())
            {
                RemoveThrusterBoosterEffect();
            }
        }

        public void OnSilentModeChanged(SilentModeState state)
        {
            _silentModeState = state;
        }
        
        /// <summary>
        /// Asks the master to fire a charged booster for its duration.
        /// </summary>
        public void OnThrusterBoostActivatePressed()
        {
            // Checked locally first; with no charged booster here, nothing is sent.
            var booster = GetReadiedBooster(out _);
            if (booster == null)
                return;

            // Only the duration travels; the master chooses its own booster again in
            // OnBoosterTriggered.
            GetComponent<ThrusterBoosterControllerPun>().photonView.RPC(nameof(ThrusterBoosterControllerPun.OnBoosterTriggered),
                RpcTarget.MasterClient, booster.Duration.Value);
        }


        public ThrusterBooster GetReadiedBooster(out int index)
        {
            // Collects the indices of Charged boosters, then picks one of them with Random().
            // Returns that booster and its index in _thrusterBoosters, or null with index -1 when
            // none is charged.
            List<int> readiedBoosterIndexes = new List<int>();

            // The out parameter serves as the loop counter and is overwritten in both branches
            // below.
            for (index = 0; index < _thrusterBoosters.Count; index++)
            {
                var thrusterBooster = _thrusterBoosters[index];
                
                if (thrusterBooster.State == ThrusterBoosterState.Charged)
                {
                    readiedBoosterIndexes.Add(index);
                }
            }
            
            if (readiedBoosterIndexes.Count == 0)
            {
                Debug.LogWarning("ThrusterBooster is missing. The thruster booster should be charged and ready before discharging");
                
                index = -1;
                return null;
            }


            
            index = readiedBoosterIndexes.Random();

            var thrusterBoosterReaded = _thrusterBoosters[index];

            Debug.Log("CDM ACHIEVE 2");

            return thrusterBoosterReaded;
        }


        public ThrusterBooster GetRandomUnchargedAndPoweredBooster()
        {
            // Same approach among boosters that are powered and Uncharged, but it returns no
            // index.
            List<int> poweredAndUnreadyBooster = new List<int>();

            for (int index = 0; index < _thrusterBoosters.Count; index++)
            {
                var thrusterBooster = _thrusterBoosters[index];
                
                if (thrusterBooster.IsPowered() && thrusterBooster.State == ThrusterBoosterState.Uncharged)
                {
                    poweredAndUnreadyBooster.Add(index);
                }
            }
            
            if (poweredAndUnreadyBooster.Count == 0)
            {
                return null;
            }
            
            int boosterIndex = poweredAndUnreadyBooster.Random();

            return _thrusterBoosters[boosterIndex];
        }


        public void UpdateThrusterBoosterState()
        {
            // List.Find gives the first match in list order, or null when no booster discharges.
            _activeThrusterBooster = _thrusterBoosters.Find(t => t.State == ThrusterBoosterState.Discharging);
        }


        public void ApplyThrusterBooster(ThrusterBooster booster, float duration)
        {
            // Runs on every client through ApplyBoosterInternal. It marks the booster active, asks
            // ShipElectricity to remove the drain's load, starts the discharge for duration and
            // runs the engine boost.
            OnBoosterFired?.Invoke();

            _activeThrusterBooster = booster;

            Opsive.Shared.Events.EventHandler.ExecuteEvent(gameObject, EventNames.c_ShipElectricity_RemoveLoad_GameObjectInt,
                booster.localPowerDrain.gameObject, 1);
            
            booster.TriggerBooster(duration);
            // The engine boost and the booster's own discharge timer each last duration seconds,
            // timed separately.
            StartCoroutine(Booster(duration));
        }

        public void RemoveThrusterBoosterEffect()
        {
            if (!_activeThrusterBooster)
                return;

            var booster = _activeThrusterBooster;
            onBoosterEnded?.Invoke();

            // Cooldown rather than Uncharged, so the booster still runs out its cooldown and then
            // destroys itself.
            booster.ChangeState(ThrusterBoosterState.Cooldown);
            _activeThrusterBooster = null;
        }

        public IEnumerator Booster(float duration)
        {
            // The engine is found by tag each time a boost starts and must exist by then.
            var engine = GameObject.FindWithTag("Player Engine").GetComponent<ShipEngine>();
            
            // Speed boost and boosting flag stay on and stabilization runs at 0.8 for the wait,
            // then all three return to 0, false and 1.
            engine.BoostSpeed(1, duration);
            engine.SetBoosting(true);
            engine.SetStabilizationSpeedMultiplier(0.8f);

            // WaitForSeconds counts scaled game time.
            yield return new WaitForSeconds(duration);

            engine.BoostSpeed(0);
            engine.SetBoosting(false);
            engine.SetStabilizationSpeedMultiplier(1f);
        }

        public void PlayThrusterEffects(float duration)
        {
        }
    }
}
