using System;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules;
using Opsive.UltimateCharacterController.Character;
using UnityEngine;

/// <summary>
/// Utility class to easily detect when a player enters/exits the trigger collider.
/// Also conveniently keeps a reference to the entering/exiting player on property changes.
/// </summary>
[RequireComponent(typeof(Collider))]
public class PlayerTriggerCollider : MonoBehaviour
{
    /// <summary>
    /// Raised when trigger occupancy changes; the bool argument tells whether a player is inside.
    /// </summary>
    public Action<bool> OnTriggerChanged;

    public bool IsPlayerInTrigger { get; set; }
    /// <summary>
    /// Player currently inside the trigger.
    /// </summary>
    public Player OccupantPlayer { get; set; }
    /// <summary>
    /// Last player that was inside the trigger, kept so it can still be read after that player
    /// leaves.
    /// </summary>
    public Player LastOccupantPlayer { get; set; }
}
