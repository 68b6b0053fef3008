/*
 * A sector twist with two effects. While enabled, it adds its configured stat modifiers for ship
 * routing, ship speed, and repair tool charge and range, with itself as the source, and removes
 * them by source on disable. When RunEffect is called, it damages the local player once per tick
 * for as long as the local player owns the orbit game event. Ticks are skipped while the player is
 * in external control or stasis. PlayerStartTakingDamage and PlayerStopTakingDamage only set a
 * flag and raise their events when something calls them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using Gameplay.Utilities;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Client.Quests.SectorTwists
{
    public partial class ScorchingPulse : SectorTwist, IDescriptiveModifierSource
    {
        /// <summary>
        /// Range for damage per tick when the local ship exists. The integer Random.Range excludes
        /// its maximum, so the defaults give 20 to 49.
        /// </summary>
        [SerializeField] public int damageTicMinimum = 20;
        [SerializeField] public int damageTicMaximum = 50;
        [SerializeField] public float ticInterval = 2;
        /// <summary>
        /// Used in place of the rolled range when LocalPlayer.Ship is missing.
        /// </summary>
        [SerializeField] public float playerDamagePerTic = 25;
        public UnityEvent OnDamageTick;
        public UnityEvent OnPlayerStartedTakingDamage;
        public UnityEvent OnPlayerStoppedTakingDamage;

        public Gameplay.Damage.DamageType DamageType;
        
        public List<StatMod> ShipModifiers = new List<StatMod>();
        
        public bool _isPlayerTakingDamage;
        public Action _endOfEffect;

        public override void OnEnable()
        {
            base.OnEnable();
            RunModifierToPlayerShip();
        }

        public override void RunEffect()
        {
            _ = StartCoroutine(RunDamageToLocalPlayer());
        }

        public void EndOfTwistCleanup()
        {
        }

        /// <summary>
        /// Verify so that the player is not in stasis or docked somewhere else.
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public bool IsPlayerEligibleForDamage(SYSALIN.Game.Player.Player player)
        {
            // Any mode other than these two counts as eligible.
            return player.BehaviorMode is not (BehaviorMode.ExternalControl or BehaviorMode.Stasis);
        }
        
        public override void OnDisable()
        {
            RemovePlayerShipModifier();
            EndOfTwistCleanup();
            base.OnDisable();
        }

        public void RemovePlayerShipModifier()
        {
            DevConsole.Log(DebugStatus.Info, "Running removal of Modifiers for effect: " + Title);
            foreach (var shipModifier in ShipModifiers)
            {
                switch (shipModifier.targetMod)
                {
                    case { } when shipModifier.targetMod == ShipRoutingModifier:
                        ShipRoutingModifier.RemoveModifier(this);
                        break;
                    case { } when shipModifier.targetMod == ShipSpeedModifier:
                        ShipSpeedModifier.RemoveModifier(this);
                        break;
                    // The removal cases cover the same four modifiers as the add cases, so every
                    // entry that was added is also removed.
                    case { } when shipModifier.targetMod == RepairToolChargeModifier:
                        RepairToolChargeModifier.RemoveModifier(this);
                        break;
                    case { } when shipModifier.targetMod == RepairToolRangeModifier:
                        RepairToolRangeModifier.RemoveModifier(this);
                        break;
                }
            }
            DevConsole.Log(DebugStatus.Info, "Running removal of Modifiers for effect: " + Title + " - Completed");
        }

        public void RunModifierToPlayerShip()
        {
            // Overwrites the shared LocalPlayer.Ship with the active ship. RunDamageToLocalPlayer
            // reads this value to choose between the rolled damage range and the fixed value.
            LocalPlayer.Ship = LocalPlayer.GameInstance.ActiveShip;
            
            DevConsole.Log(DebugStatus.Info, "Run Application Of Modifiers Quest Event: " + Title);
            foreach (var shipModifier in ShipModifiers)
            {
                switch (shipModifier.targetMod)
                {
                    case { } when shipModifier.targetMod == ShipRoutingModifier:
                        ShipRoutingModifier.AddModifier(shipModifier.value, this);
                        break; 
                    case { } when shipModifier.targetMod == RepairToolChargeModifier:
                        RepairToolChargeModifier.AddModifier(shipModifier.value, this);
                        break;
                    case { } when shipModifier.targetMod == RepairToolRangeModifier:
                        RepairToolRangeModifier.AddModifier(shipModifier.value, this);
                        break;
                    case { } when shipModifier.targetMod == ShipSpeedModifier:
                        ShipSpeedModifier.AddModifier(shipModifier.value, this);
                        break;
                }
            }
            DevConsole.Log(DebugStatus.Info, "Run Application Of Modifiers Quest Event: " + Title + " - Completed");
        }

        public IEnumerator RunDamageToLocalPlayer()
        {
            // The game instance is captured once for the eligibility check, while the loop
            // condition reads LocalPlayer.GameInstance again on every pass.
            var player = LocalPlayer.GameInstance;
            // This per-tick value is computed once and used by the damage call below.
            var damagePerTic = LocalPlayer.Ship ?
                                   UnityEngine.Random.Range(damageTicMinimum, damageTicMaximum) :
                                   playerDamagePerTic;
            // Checked before each tick. The loop ends once the event or the game instance is gone,
            // or the owner is no longer the local player. The exit is only noticed after the
            // current wait finishes.
            while ( OrbitGameEvent is not null && 
                    LocalPlayer.GameInstance is not null && 
                    LocalPlayer.GameInstance.Id == OrbitGameEvent.Owner.Id)
            {
                if (IsPlayerEligibleForDamage(player))
                {
                    // Logic to set layer state
                    OnDamageTick?.Invoke();

                    // Damage goes through LocalPlayer.ApplyDamage with the same per-tick amount on
                    // every tick, chosen once before the loop.
                    LocalPlayer.ApplyDamage(damagePerTic,DamageType);
                }

                yield return new WaitForSeconds(ticInterval);
            }
        }
    
        public void PlayerStartTakingDamage()
        {
            _isPlayerTakingDamage = true;
            OnPlayerStartedTakingDamage?.Invoke();
        }

        public void PlayerStopTakingDamage()
        {
            _isPlayerTakingDamage = false;
            OnPlayerStoppedTakingDamage?.Invoke();
        }
        public string GetHeader() => Title;

        public string GetDescription() => Description;
    }
}
