/*
 * Runs the enemy spawners of a session. While enabled, it ticks every active spawner in its own
 * list on a repeating schedule registered with GAME_STATUS_CHECK_INTERVAL, and it listens for the
 * player ship leaving a sector. Spawners are created as networked room objects from one prefab and
 * assigned to the current player sector. Lookups by identifier or tag search that sector's list,
 * while the director's own spawners list is the one ticked. The intensity and spawn-group methods
 * forward to the spawner found and do nothing when none matches.
 */
using System.Collections.Generic;

using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using Debug = UnityEngine.Debug;

using Gameplay.Tags;
using ToolClasses;
using SYSALIN;
using SYSALIN.Space;
using SYSALIN.Game;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Game.Player;
using SYSALIN.Game.Scenarios.Actions;
using System;
using SYSALIN.Client.Utils;
using ExitGames.Client.Photon;

namespace Gameplay.NPC.AI {
  public class AIDirector : Singleton<AIDirector> {
    #region CONST

    public const float GAME_STATUS_CHECK_INTERVAL = 15f;

    #endregion

    /// <summary>
    /// Spawners ticked by DirectorTick, filled through RegisterSpawner. This is not the list
    /// GetSpawner searches, which belongs to the current player sector.
    /// </summary>
    public List<Spawner> spawners;
    public Spawner defaultSpawner;

    /// <summary>
    /// Handle of the repeating DirectorTick registration. OnDisable cancels it, so each OnEnable
    /// registers afresh.
    /// </summary>
    public RepeatEventScheduler.RepeatEventHandle gameStatusCheckHandle;

    public Action OnSpawnerAdded;

    /// <summary>
    /// Pairs with OnDisable, which undoes both the tick registration and the sector-exit
    /// subscription made here.
    /// </summary>
    public void OnEnable() {
      this.gameStatusCheckHandle = RepeatEventScheduler.Register(
        DirectorTick, GAME_STATUS_CHECK_INTERVAL,
        true, GAME_STATUS_CHECK_INTERVAL
      );
      SectorController.OnSectorExited += PlayerShipSectorExited;
    }

    public void DirectorTick() {
      foreach (Spawner spawner in this.spawners) {
        // Inactive spawners are skipped. PlayerShipSectorExited deactivates the spawners of a
        // sector left behind, so they stop spawning even if still listed.
        if (spawner.gameObject.activeSelf) {
          spawner.DirectorTick();
        }
      }
    }

    /// <summary>
    /// Rejects an identifier whose spawner already exists in the player sector, logging an error.
    /// Otherwise it instantiates the shared spawner prefab as a room object at the floating origin,
    /// initializes it from the identifier's profile and assigns it to the current player sector.
    /// </summary>
    public void CreateSpawner(ScriptableObjectRef identifier) {
      if (GetSpawner(identifier) != null) {
        Debug.LogError(
          $"Tried to create an already existing spawner of type {identifier}"
        );
        return;
      }

      GameObject spawnerObject = PhotonNetwork.InstantiateRoomObject(
        $"Gameplay/AI/Spawner", SpaceUtilities.ORIGIN_FLOATING_TRANSFORM,
        Quaternion.identity
      );
      Spawner spawner = spawnerObject.GetComponent<Spawner>();
      spawner.InitSpawner(identifier);
      GameSessionManager.Instance.AssignSpawnerToSector(
        spawner,
        GameSession.Instance.playerSector
      );

      DebugLogger.Debug($"Created spawner {identifier.GetAssetName()}");
    }

    /// <summary>
    /// Same flow as the identifier overload, keyed by the profile's identifier, but the spawner is
    /// initialized from the profile object itself.
    /// </summary>
    public void CreateSpawner(SpawnerProfile profile) {
      if (GetSpawner(profile.ProfileData.Identifier) != null) {
        Debug.LogError(
          $"Tried to create an already existing spawner of type {profile.ProfileData.Identifier.GetAssetName()}"
        );
        return;
      }

      GameObject spawnerObject = PhotonNetwork.InstantiateRoomObject(
        $"Gameplay/AI/Spawner", SpaceUtilities.ORIGIN_FLOATING_TRANSFORM,
        Quaternion.identity
      );
      Spawner spawner = spawnerObject.GetComponent<Spawner>();
      spawner.InitSpawner(profile);
      GameSessionManager.Instance.AssignSpawnerToSector(
        spawner,
        GameSession.Instance.playerSector
      );

      DebugLogger.Debug(
        $"Created spawner {profile.ProfileData.Identifier.GetAssetName()}"
      );
    }

    /// <summary>
    /// Returns the first non-null spawner of the current player sector whose Identifier equals the
    /// given one, or null; spawners of other sectors are not found.
    /// </summary>
    public Spawner GetSpawner(ScriptableObjectRef identifier) {
      foreach (Spawner spawner in GameSession.Instance.playerSector.spawners) {
        if (spawner != null && spawner.Identifier == identifier)
          return spawner;
      }

      return null;
    }

    /// <summary>
    /// Matches by tag rather than by reference. canBeNull only picks the log level of a miss, an
    /// error when false and a plain log when true; null is returned in both cases.
    /// </summary>
    public Spawner GetSpawner(CsTag identifierTag, bool canBeNull = false) {
      foreach (Spawner spawner in GameSession.Instance.playerSector.spawners) {
        if (spawner != null && spawner.Identifier.IsReferencingTag(identifierTag))
          return spawner;
      }

      if (!canBeNull) {
        Debug.LogError(
          $"Director could not find spawner with identifier tag {identifierTag.Name}"
        );
      } else {
        Debug.Log(
          $"Director could not find spawner with identifier tag {identifierTag.Name}"
        );
      }

      return null;
    }

    public void RegisterSpawner(Spawner spawner) {
      this.spawners.Add(spawner);
      this.OnSpawnerAdded?.Invoke();
    }

    /// <summary>
    /// This and the following forwarding methods share one rule: a spawner that cannot be found is
    /// ignored without any log.
    /// </summary>
    public void SetSpawnerTargetIntensity(
      ScriptableObjectRef identifier, int desiredIntensity
    ) {
      Spawner spawner = GetSpawner(identifier);
      if (spawner != null) {
        spawner.SetTargetIntensity(desiredIntensity);
      }
    }

    public void AddSpawnerTargetIntensity(
      ScriptableObjectRef identifier, int addedIntensity
    ) {
      Spawner spawner = GetSpawner(identifier);
      if (spawner != null) {
        spawner.AddTargetIntensity(addedIntensity);
      }
    }

    public void SetSpawnerMaxTargetIntensity(
      ScriptableObjectRef identifier, int maxTargetIntensity
    ) {
      Spawner spawner = GetSpawner(identifier);
      if (spawner != null) {
        spawner.SetMaxTargetIntensity(maxTargetIntensity);
      }
    }

    public void AddSpawnerMaxTargetIntensity(
      ScriptableObjectRef identifier, int maxTargetIntensityIncrease
    ) {
      Spawner spawner = GetSpawner(identifier);
      if (spawner != null) {
        spawner.AddMaxTargetIntensity(maxTargetIntensityIncrease);
      }
    }

    public void SetSpawnerSpawnHandle(
      ScriptableObjectRef identifier, SpawnHandle handle
    ) {
      Spawner spawner = GetSpawner(identifier);
      if (spawner != null) {
        spawner.SetSpawnerHandle(handle);
      }
    }

    public void AddSpawnerSpawnGroup(
      ScriptableObjectRef identifier, SpawnerUnitEntry unitsEntryToSpawn
    ) {
      Spawner spawner = GetSpawner(identifier);
      if (spawner != null) {
        spawner.AddSpawnerUnitEntry(unitsEntryToSpawn);
      }
    }

    public void ToggleSpawnerIntensityIncreaseOverTime(
      ScriptableObjectRef identifier, bool toggleOn, int intensityIncrease, float interval
    ) {
      Spawner spawner = GetSpawner(identifier);
      if (spawner != null) {
        spawner.ToggleIntensityIncreaseOverTime(
          toggleOn, intensityIncrease, interval
        );
      }
    }

    /// <summary>
    /// The spawner is looked up in the player sector, removed from the director's own list and then
    /// destroyed over the network.
    /// </summary>
    public void DestroySpawner(ScriptableObjectRef identifier) {
      Spawner spawner = GetSpawner(identifier);
      if (spawner == null) {
        return;
      }
      GameObject target = spawner.gameObject;
      this.spawners.Remove(target.GetComponent<Spawner>());
      PhotonNetwork.Destroy(target);
    }

    /// <summary>
    /// Entering the captain lobby empties the ticked list; the spawner objects themselves are not
    /// destroyed here.
    /// </summary>
    public void OnGameStateChanged(IState oldstate, IState newstate) {
      if (newstate is GameStateCaptainLobby) {
        this.spawners.Clear();
      }
    }

    public void PlayerShipSectorExited(GameSessionSector exitedSector) {
      // The sector's list is copied and cleared before the loop, so Dispose removing a spawner
      // from its sector cannot change the list being walked.
      List<Spawner> closedSpawners = new List<Spawner>(exitedSector.spawners);
      exitedSector.spawners.Clear();
      foreach (Spawner spawner in closedSpawners) {
        // Only spawners for which IsMySpawn() holds are disposed, but every spawner is deactivated
        // below, so DirectorTick skips it, and every one is added to orphanedSpawners.
        if (spawner.IsMySpawn()) {
          Debug.Log($"destroying spawner {spawner.Identifier}");
          spawner.Dispose();
        }
        spawner.gameObject.SetActive(false);
        GameSessionManager.Instance.orphanedSpawners.Add(spawner);
      }
    }

    public void OnDisable() {
      RepeatEventScheduler.Cancel(this.gameStatusCheckHandle);
      SectorController.OnSectorExited -= PlayerShipSectorExited;
    }
  }
}
