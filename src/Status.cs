using System;
using Gameplay.Ship.VoidJump;
using SYSALIN.Network;
using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// The ship's status as the HUD hears it: the void jump's state changes of the players' ship.
/// </summary>
public class Status : MonoBehaviour
{
    public readonly AutoUnsubscribeCollection listeners = new();

    /// <summary>
    /// Calls <paramref name="handler"/> with the ship, its new jump state and the state it left,
    /// after each change, while this status exists.
    /// </summary>
    public void RegisterStateChangedEvent(Action<PlayerControlledShip, VoidJumpState, VoidJumpState> handler)
    {
        listeners.Subscribe(PlayerControlledShip.OnPreviousStateRelevantJumpStateChanged, handler);
    }

    public void OnDestroy()
    {
        listeners.Clear();
    }
}
