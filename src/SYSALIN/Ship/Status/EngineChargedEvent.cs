/*
 * Watches void drive charge and reports when it crosses a percentage threshold. Setup takes one of
 * two paths: when triggerToCheck is TriggerOnPlayerShipJumpState it listens for player ship jump
 * state changes on the model bus, or the view bus on an individual client, and stops there.
 * Otherwise it subscribes to the first switched-on VoidDriveModule among the ship's
 * power-drain-adjusted modules. _hasFired carries state between charge updates, so a drop below
 * the threshold is reported only after a report at or above it.
 */
using System;
using System.Linq;
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Code;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class EngineChargedEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public float jumpChargeTreshold;
        public VoidDriveModule _voidDriveModule;
        public bool _hasFired;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            
            if (triggerToCheck == ShipStatusEventReplacement.TriggerOnPlayerShipJumpState)
            {
                if (!CG_Client.IsIndividualClient)  mb.Connect<PlayerControlledShip, Gameplay.Ship.VoidJump.VoidJumpState, Gameplay.Ship.VoidJump.VoidJumpState>("player-ship-void-jump-state-changed", OnPlayerShipVoidJumpPhaseChanged);
                else                                vb.Connect<PlayerControlledShip, Gameplay.Ship.VoidJump.VoidJumpState, Gameplay.Ship.VoidJump.VoidJumpState>("player-ship-void-jump-state-changed", OnPlayerShipVoidJumpPhaseChanged);
                return;
            }

            // FirstOrDefault yields null when no such module is on; then nothing is subscribed and
            // OnJumpChargeChanged returns at once.
            _voidDriveModule = shipStatus.Cells.Modules.PowerDrainAdjustedModules.
                GetModulesOfType<VoidDriveModule>(ModuleState.On).FirstOrDefault();
            
            if(!CG_Client.IsIndividualClient)  _voidDriveModule?.Subscribe(this, mb, OnJumpChargeChanged);
            else                                _voidDriveModule?.SubscribeView(this, vb, OnJumpChargeChanged);
        }

        public void OnPlayerShipVoidJumpPhaseChanged(PlayerControlledShip playerShip, Gameplay.Ship.VoidJump.VoidJumpState voidJumpState, Gameplay.Ship.VoidJump.VoidJumpState previousState)
        {
            // Passes true only when the new state is a JumpChargedState instance.
            CheckState(voidJumpState is Gameplay.Ship.VoidJump.JumpChargedState, CheckResult.CheckTrue, true);
        }

        public void OnJumpChargeChanged()
        {
            if (shipStatus is null || _voidDriveModule is null)
            {
                return;
            }
            
            // e.g. JumpCharge 0.746 becomes 74.6, which rounds to 75.
            var charge = Mathf.RoundToInt(_voidDriveModule.JumpCharge * 100f);

            // With threshold 75, a charge of 75 reports, and so does each later update at or above
            // it, not only the first.
            if (charge >= jumpChargeTreshold)
            {
                _hasFired = true;
                CheckState(CheckResult.CheckTrue, CheckResult.CheckFalse, true);
            }
            else if ((int)jumpChargeTreshold > charge && _hasFired)
            {
                // Clearing the flag means a further drop reports nothing until the charge has
                // reached the threshold again.
                _hasFired = false;
                CheckState(CheckResult.CheckFalse, CheckResult.CheckTrue, true);
            }
        }
    }
}
