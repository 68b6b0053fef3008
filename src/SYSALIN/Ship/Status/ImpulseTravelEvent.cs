/*
 * Matches player ship void jump state changes against one configured jump state object. When
 * triggerToCheck is TriggerOnPlayerShipJumpState, Setup connects OnPlayerShipVoidJumpStateChanged
 * to the jump-state channel on the model bus, or the view bus on an individual client, and stops
 * there. Otherwise it hands OnImpulseChanged to the ship's first switched-on void drive module,
 * and does nothing if there is none.
 */
using System;
using System.Linq;
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public partial class ImpulseTravelEvent : AbstractShipStatusEvent
    {
        /// <summary>
        /// SerializeReference keeps the state as an object instance, which matters because the
        /// handler compares by reference.
        /// </summary>
        [SerializeReference]
        public Gameplay.Ship.VoidJump.VoidJumpState jumpState;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            
            if (triggerToCheck == ShipStatusEventReplacement.TriggerOnPlayerShipJumpState)
            {
                if (!CG_Client.IsIndividualClient)  mb.Connect<PlayerControlledShip, Gameplay.Ship.VoidJump.VoidJumpState, Gameplay.Ship.VoidJump.VoidJumpState>("player-ship-void-jump-state-changed", OnPlayerShipVoidJumpStateChanged);
                else                                vb.Connect<PlayerControlledShip, Gameplay.Ship.VoidJump.VoidJumpState, Gameplay.Ship.VoidJump.VoidJumpState>("player-ship-void-jump-state-changed", OnPlayerShipVoidJumpStateChanged);
                return;
            }
            
            var vj = shipStatus.Cells.Modules.PowerDrainAdjustedModules.
                GetModulesOfType<VoidDriveModule>(ModuleState.On).FirstOrDefault();

            if (!CG_Client.IsIndividualClient)  vj?.Subscribe(this, mb, OnImpulseChanged);
            else                                vj?.SubscribeView(this, vb, OnImpulseChanged);
        }
        
        public void OnPlayerShipVoidJumpStateChanged(PlayerControlledShip playerShip, Gameplay.Ship.VoidJump.VoidJumpState voidJumpState, Gameplay.Ship.VoidJump.VoidJumpState previousState)
        {
            // ReferenceEquals passes only for the very same instance, so a different object of the
            // same state type does not match.
            bool match = ReferenceEquals(jumpState, voidJumpState);
            CheckState(match, CheckResult.CheckTrue, false);
        }
    }
}
