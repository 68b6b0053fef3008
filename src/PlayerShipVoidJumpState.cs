/*
 * A scenario condition that reports whether the player ship's void jump state matches the
 * configured kind, listening to the ship's static state-change event between Activate and
 * Deactivate.
 */
using SYSALIN.Network;
using SYSALIN.Space;
using Gameplay.Ship.VoidJump;
using System;
using SYSALIN.Game.Player;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Conditions;
using UnityEngine;
using UnityEngine.Events;

public class PlayerShipVoidJumpState : EventDrivenCondition
{
    [SerializeField]
    public int JumpState;
    public Type jumpStateType;

    public bool TriggerStaysTrue;
    
    public override void Activate()
    {
        // Looks the type up by its full name in this class's own assembly; Assembly.GetType
        // returns null if the type is not defined there.
        jumpStateType = this.GetType().Assembly.GetType(nameof(Gameplay)+"."+nameof(Gameplay.Ship)+"."+nameof(Gameplay.Ship.VoidJump)+"."+nameof(VoidJumpState));
        PlayerControlledShip.OnVoidJumpStateChanged += OnPlayerShipVoidJumpStateChanged;
    }
    
    public override void Deactivate(bool gracefulShutdown)
    {
        PlayerControlledShip.OnVoidJumpStateChanged -= OnPlayerShipVoidJumpStateChanged;
    }

    public void OnPlayerShipVoidJumpStateChanged(PlayerControlledShip playerShip, VoidJumpState jumpState, VoidJumpState previousState)
    {
        if(!TriggerStaysTrue)
        {
            // Raises on every change: true while the new state's kind equals JumpState and false
            // otherwise, including when the new state is null.
            RaiseEvent(jumpState?.StateKind == (VoidJumpStateKind)JumpState);
        }
        else
        {
            // Raises true only on entry into the configured kind; a null previous state counts as
            // a different kind.
            RaiseEvent(previousState?.StateKind != (VoidJumpStateKind)JumpState && jumpState?.StateKind == (VoidJumpStateKind)JumpState);
        }
    }
}
