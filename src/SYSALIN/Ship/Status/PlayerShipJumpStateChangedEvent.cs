/*
 * Reports player ship void jump state changes that match a configured state type and, optionally,
 * a previous state type. Setup fills defaults for unset types, then connects the handler to the
 * jump-state channel on the model bus, or the view bus for an individual client.
 */
using System;
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Space;
using Code;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class PlayerShipJumpStateChangedEvent : AbstractShipStatusEvent
    {
        public int JumpState;
        public bool DependsOnPreviousState;
        public int PreviousJumpState;
        public Type jumpStateType;
        public Type previousStateType;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);

            // The target defaults to VoidJumpExitVectorSet; the previous type gets
            // VoidJumpInactive as default only when DependsOnPreviousState is set.
            if (jumpStateType is null) jumpStateType = typeof(Gameplay.Ship.VoidJump.VoidJumpExitVectorSet);
            if (DependsOnPreviousState && previousStateType is null) previousStateType = typeof(Gameplay.Ship.VoidJump.VoidJumpInactive);
            
            if (!CG_Client.IsIndividualClient)
            {
                mb.Connect<PlayerControlledShip, Gameplay.Ship.VoidJump.VoidJumpState, Gameplay.Ship.VoidJump.VoidJumpState>("player-ship-void-jump-state-changed", OnPlayerShipVoidJumpStateChanged);
                return;
            }
            
            vb.Connect<PlayerControlledShip, Gameplay.Ship.VoidJump.VoidJumpState, Gameplay.Ship.VoidJump.VoidJumpState>("player-ship-void-jump-state-changed", OnPlayerShipVoidJumpStateChanged);
        }

        public void OnPlayerShipVoidJumpStateChanged(PlayerControlledShip playerShip, Gameplay.Ship.VoidJump.VoidJumpState jumpState, Gameplay.Ship.VoidJump.VoidJumpState previousState)
        {
            // The new state matches subclasses too through IsInstanceOfType, while the previous
            // state must have exactly previousStateType; a null previous state gives a null type
            // and fails unless DependsOnPreviousState is off.
            CheckState(jumpStateType.IsInstanceOfType(jumpState) && (previousState?.GetType() == previousStateType || !DependsOnPreviousState), CheckResult.CheckTrue, true);
        }
    }
}
