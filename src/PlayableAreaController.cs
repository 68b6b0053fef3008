/*
 * Keeps the ship and the local character inside spherical playable areas. Owners register areas
 * through IPlayableAreaDefiner, and the controller checks every area on each physics step. When a
 * tracked body is outside a sphere, GetDeltaVelocity gives a speed correction, scaled by the
 * area's bounciness, that is applied toward the origin.
 */
using System.Collections.Generic;
using Cinemachine;
using SYSALIN.Profile;
using DG.Tweening;
using Opsive.UltimateCharacterController.Character;
using UnityEngine;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Ship.Hull;
using SYSALIN.Space;
using JetBrains.Annotations;
using Photon.Pun;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using Object = System.Object;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;

public class PlayableAreaController : ToolClasses.Singleton<PlayableAreaController>
{
    /// <summary>
    /// Not serialized; filled at runtime through AddPlayableArea.
    /// </summary>
    [System.NonSerialized]
    public List<PlayableArea> PlayableAreas = new List<PlayableArea>();

    public void OnEnable()
    {
        PlayerInputManager.ToggleCursor(true, ToolClasses.Pausing.PauseIdPowerLoss);
        PlayerInputManager.ToggleCursor(true, ToolClasses.Pausing.SolarSystemMapViewEventId);

        // Handlers are attached only if a session exists when this enables; OnDisable detaches
        // them under the same check.
        if(GameSessionManager.Instance.GameSession != null)
            GameSessionManager.Instance.GameSession.onSectorEntered += OnSectorEntered;

        if(GameSessionManager.Instance.GameSession != null)
            GameSessionManager.Instance.GameSession.onSectorLeft += OnSectorExited;
    }

    public void OnDisable()
    {
        PlayerInputManager.ToggleCursor(true, ToolClasses.Pausing.PauseIdPowerLoss);
        PlayerInputManager.ToggleCursor(true, ToolClasses.Pausing.SolarSystemMapViewEventId);

        if(GameSessionManager.Instance.GameSession != null)
            GameSessionManager.Instance.GameSession.onSectorEntered -= OnSectorEntered;
        
        if(GameSessionManager.Instance.GameSession != null)
            GameSessionManager.Instance.GameSession.onSectorLeft -= OnSectorExited;
    }

    public void OnSectorEntered(GameSessionSector sector)
    {

    }

    public void OnSectorExited(GameSessionSector obj)
    {

    }

    public void FixedUpdate()
    {
        if (PlayableAreas == null)
            return;

        // In multiplayer the master corrects the ship and other clients correct their own
        // character; single player does both.
        foreach (var area in PlayableAreas)
        {
            if (GameSessionManager.Instance.IsMultiplayerSession)
            {
                if ( PhotonNetwork.IsMasterClient)   
                    CheckPlayableAreaPlayership(area);
                else
                    CheckPlayableAreaCharacters(area);
            }
            else
            {
                CheckPlayableAreaPlayership(area);
                CheckPlayableAreaCharacters(area);
            }
        }
    }

    /// <summary>
    /// Updates the Playarea for player's ship in space
    /// </summary>
    public void CheckPlayableAreaPlayership(PlayableArea area)
    {
        // The sphere's containment test takes the ship's position relative to its centre.
        if (!area.Sphere.Contains(
            Opsive.UltimateCharacterController.Character.MovementTypes.Flying.FlyingMovement.transform.position))
        {
            // Both the direction and the pushback use the ship's negated position, normalized.
            var deltaLength = GetDeltaVelocity(area, Opsive.UltimateCharacterController.Character.MovementTypes.Flying.FlyingMovement.Velocity,
                (-Opsive.UltimateCharacterController.Character.MovementTypes.Flying.FlyingMovement.transform.position).normalized);
            // Adds the correction plus its bounciness share: a delta of 3 with bounciness 0.5 adds
            // 4.5 along that direction.
            Opsive.UltimateCharacterController.Character.MovementTypes.Flying.FlyingMovement.Velocity +=
                (deltaLength + (deltaLength * area.Bounciness)) *
                ((-Opsive.UltimateCharacterController.Character.MovementTypes.Flying.FlyingMovement.transform.position)
                    .normalized);
        }
    }

    /// <summary>
    /// Updates the Playarea for player's character who left the ship
    /// </summary>
    public void CheckPlayableAreaCharacters(PlayableArea area)
    {
        if (PlayerCharacter.LocalPlayerInstance == null)
            return;

        // Returns early if the character is flying in the ship, has not spawned, or this client is
        // the master in a multiplayer session.
        if (PlayerCharacter.LocalPlayerInstance.GetComponent<UltimateCharacterLocomotion>().ActiveMovementType
            is SYSALIN.Ship.Movement.FlyingInShip || !PlayerCharacter.LocalPlayerCharacterSpawned ||
            GameSessionManager.Instance.IsMultiplayerSession &&
            PhotonNetwork.IsMasterClient)
            return;

        // The character's position and velocity come from MovementTypes[3].
        if (!area.Sphere.Contains(PlayerCharacter.LocalPlayerInstance
                .GetComponent<UltimateCharacterLocomotion>().MovementTypes[3].FlyingMovement.transform.position))
        {
            var deltaLength = GetDeltaVelocity(area,
                PlayerCharacter.LocalPlayerInstance.GetComponent<UltimateCharacterLocomotion>().MovementTypes[3]
                    .FlyingMovement.Velocity,
                PlayerCharacter.LocalPlayerInstance.GetComponent<UltimateCharacterLocomotion>().MovementTypes[3]
                    .FlyingMovement.transform.position.normalized);
            // Subtracting along the normalized position points the same way as the ship path's
            // addition along the negated position.
            PlayerCharacter.LocalPlayerInstance.GetComponent<UltimateCharacterLocomotion>().MovementTypes[3]
                .FlyingMovement.Velocity -=
                (deltaLength + (deltaLength * area.Bounciness)) *
                (PlayerCharacter.LocalPlayerInstance.GetComponent<UltimateCharacterLocomotion>().MovementTypes[3]
                    .FlyingMovement.transform.position.normalized);
        }
    }

    /// <summary>
    /// Both callers pass a normalized direction, so the toCenter.magnitude term is 1.
    /// </summary>
    public float GetDeltaVelocity(PlayableArea area, Vector3 affectedUnitWspVelocity, Vector3 toCenter)
    {
        var projection = Vector3.Project(affectedUnitWspVelocity, toCenter).magnitude;
        // (x + |x|) / 2 keeps x when it is positive and gives 0 otherwise. With a perk value of 1
        // the perk term is 0, so radius 10 and projection 3 give x = 10 - 3 - 1 = 6, and
        // bounciness 0.5 makes the delta 3.
        var deltaLength = ((-(ToolClasses.OdinsGarden.GetMissionPerkValue("MSN_BSC_2_04", 1f) - 1) * 0.1f) +
                           area.Bounciness) * ((-projection + area.Sphere.radius -
                                                toCenter.magnitude) + Mathf.Abs(-projection + area.Sphere.radius -
                            toCenter.magnitude)) / 2;
        return deltaLength;
    }
}

/// <summary>
/// Its default methods let an area owner add or remove its PlayableAreaDefinition on the
/// controller. Adding skips an area that is already listed, and both methods log an error and stop
/// when no controller instance exists.
/// </summary>
public interface IPlayableAreaDefiner
{
    public PlayableArea PlayableAreaDefinition { get; }

    public void AddPlayableArea()
    {
        if (!PlayableAreaController.Instance)
        {
            Debug.LogError(
                "IPlayableAreaDefiner is trying to override the Sector Edge, but PlayableAreaController has no active Instance");
            return;
        }

        // The Contains check means repeated AddPlayableArea calls register the area only once.
        if (!PlayableAreaController.Instance.PlayableAreas.Contains(PlayableAreaDefinition))
        {
            PlayableAreaController.Instance.PlayableAreas.Add(PlayableAreaDefinition);
        }
    }

    public void RemovePlayableArea()
    {
        if (!PlayableAreaController.Instance)
        {
            Debug.LogError(
                "IPlayableAreaDefiner is trying to undo its override of the Sector Edge, but PlayableAreaController has no active Instance");
            return;
        }

        if (PlayableAreaController.Instance.PlayableAreas.Contains(PlayableAreaDefinition))
        {
            PlayableAreaController.Instance.PlayableAreas.Remove(PlayableAreaDefinition);
        }
    }
}
