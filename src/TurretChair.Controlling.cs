using System;
using Opsive.UltimateCharacterController.Character;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// TurretChair's side of the turret ability: the spacecraft turret and pivoted weapons the seat
/// drives, the player who controls it, and the seat's pivot that follows the turret.
/// </summary>
public partial class TurretChair
{
    /// <summary>
    /// How far ahead of the camera the turret aims when the gunner looks around.
    /// </summary>
    public const float LookDistance = 1000f;

    /// <summary>
    /// The spacecraft turret this seat fires.
    /// </summary>
    public SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets.Turret turret;

    /// <summary>
    /// The pivoted weapons mounted with the turret, if any.
    /// </summary>
    public PivotedWeapons pivotedWeapons;

    /// <summary>
    /// The point the seated character is held at; it turns with the turret.
    /// </summary>
    public Transform Pivot;

    /// <summary>
    /// The gunner figure shown on the turret while someone controls it.
    /// </summary>
    public GameObject duplicatedGunner;

    /// <summary>
    /// The player who controls the turret, or null while nobody does.
    /// </summary>
    public ControllingPlayer AssignedPlayer { get; private set; }

    /// <summary>
    /// Raised with the player after a player takes control of the turret.
    /// </summary>
    public event Action<ControllingPlayer> OnPlayerConnected;

    /// <summary>
    /// Raised with the player whose control is dropped because another player is assigned in its
    /// place, before the new one connects.
    /// </summary>
    public event Action<ControllingPlayer> OnPlayerDebounced;

    /// <summary>
    /// Raised with the player who gives up control, while it is still the assigned player.
    /// </summary>
    public event Action<ControllingPlayer> OnPlayerDisconnected;

    /// <summary>
    /// Hands control of the turret to the local player aboard the given spacecraft; null frees
    /// the turret.
    /// </summary>
    public void AssignControllingPlayer(SpaceCraft spacecraft)
    {
        ControllingPlayer previous = AssignedPlayer;
        if (spacecraft == null)
        {
            if (previous == null)
            {
                return;
            }
            OnPlayerDisconnected?.Invoke(previous);
            AssignedPlayer = null;
            return;
        }

        var localPlayer = CgGame.Player as LocalPlayer;
        var next = new ControllingPlayer(
            CgServer.TryGetLocalUserId,
            localPlayer != null ? localPlayer.inputActionReferences : null,
            localPlayer != null ? localPlayer.CharacterLocomotion : null,
            spacecraft);
        if (previous != null)
        {
            if (previous.UserId == next.UserId && previous.Spacecraft == spacecraft)
            {
                return;
            }
            OnPlayerDebounced?.Invoke(previous);
        }
        AssignedPlayer = next;
        OnPlayerConnected?.Invoke(next);
    }

    /// <summary>
    /// Moves the controlling player's character to the given position and rotation.
    /// </summary>
    public void Teleport(Vector3 position, Quaternion rotation)
    {
        if (AssignedPlayer == null)
        {
            return;
        }
        if (AssignedPlayer.Locomotion != null)
        {
            AssignedPlayer.Locomotion.SetPositionAndRotation(position, rotation);
        }
        else if (assignedCharacter != null)
        {
            assignedCharacter.transform.SetPositionAndRotation(position, rotation);
        }
    }

    /// <summary>
    /// Points the turret at what the gunner's camera looks at.
    /// </summary>
    public void UpdateLookPosition()
    {
        Camera camera = Camera.main;
        if (turret == null || camera == null)
        {
            return;
        }
        Transform view = camera.transform;
        turret.turretLook = view.position + view.forward * LookDistance;
    }

    /// <summary>
    /// Turns the seat's pivot to the turret's rotation.
    /// </summary>
    public void UpdateRotation()
    {
        if (Pivot == null || turret == null)
        {
            return;
        }
        Pivot.rotation = turret.transform.rotation;
    }

    /// <summary>
    /// The player controlling a turret: its user id, its input actions, its character and the
    /// spacecraft it is aboard.
    /// </summary>
    public class ControllingPlayer
    {
        public ControllingPlayer(string userId, InputActionReferences inputActionReferences,
            UltimateCharacterLocomotion locomotion, SpaceCraft spacecraft)
        {
            UserId = userId;
            InputActionReferences = inputActionReferences;
            Locomotion = locomotion;
            Spacecraft = spacecraft;
        }

        public string UserId { get; }

        public InputActionReferences InputActionReferences { get; }

        public UltimateCharacterLocomotion Locomotion { get; }

        public SpaceCraft Spacecraft { get; }
    }
}
