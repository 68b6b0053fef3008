/*
 * Networked spawner that keeps intensity figures and queues unit entries on a spawn handle. It is
 * set up from a spawner profile, taking that profile's unit entries and decision trees. On each
 * director tick, when it is below its target intensity or its sector has enemies, it walks its
 * trees in order and queues the first unit entry one yields. Entries the handle spawns add their
 * combined intensity to the current intensity. Intensity figures travel through the Photon stream,
 * and the default handle is built only where IsMySpawn() holds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SYSALIN.Space;

using Photon.Pun;
using ResourceAssets;
using Gameplay.Tags;
using SYSALIN.Client.Utils;
using System;
using System.Diagnostics;
using SYSALIN.Game;
using SYSALIN.Game.Scenarios.Actions;
using Photon.Realtime;
using ExitGames.Client.Photon;
using SYSALIN.Ship;
using PhotonHashtable = ExitGames.Client.Photon.Hashtable;

namespace Gameplay.NPC.AI {
  public partial class Spawner : MonoBehaviourPun, IPunObservable,
      IPunInstantiateMagicCallback, IInRoomCallbacks
  {
    #region DATA

    [CsTagRef]
    public ScriptableObjectRef Identifier;
    /// <summary>
    /// Level the spawner aims for. DirectorTick stops spawning once currentIntensity reaches it and
    /// the sector has no enemies.
    /// </summary>
    public int targetIntensity;
    /// <summary>
    /// Sum of the CombinedIntensity of the entries spawned through SpawnUnitEntry; it is a float
    /// while the target is an int.
    /// </summary>
    public float currentIntensity;
    public int maxTargetIntensity;
    public int targetIntensityIncreasePerInterval;
    public float intensityIncreaseInterval;

    public SpawnHandle spawnHandle;

    public GameSessionSector targetSector;

    public List<SpawnerProfileTree> priorityUnitTrees;
    public List<SpawnerUnitEntry> possibleUnitsToSpawn;

    public RepeatEventScheduler.RepeatEventHandle intensityIncreaseHandle;

    public int TargetIntensity => this.targetIntensity;
    public float CurrentIntensity => this.currentIntensity;
    public float MaxIntensity => this.maxTargetIntensity;

    #endregion

    #region METHODS

    #region INIT & RELEAS

    /// <summary>
    /// Casts the identifier's asset to SpawnerProfile, so an identifier referencing another asset
    /// type throws. It then copies the intensity settings, initializes each unit entry, takes the
    /// trees and builds the default handle, which queues the first unit entry.
    /// </summary>
    public void InitSpawner(ScriptableObjectRef identifier) {
      this.Identifier = identifier;
      SpawnerProfile profile = (SpawnerProfile)identifier.Get();
      this.possibleUnitsToSpawn = profile.ProfileData.PossibleUnitsToSpawn;
      this.targetIntensity = profile.ProfileData.InitialTargetIntensity;
      this.maxTargetIntensity = profile.ProfileData.MaxTargetIntensity;
      this.targetIntensityIncreasePerInterval =
        profile.ProfileData.TargetIntensityIncreasePerInterval;
      this.intensityIncreaseInterval = profile.ProfileData.IntensityIncreaseInterval;

      foreach (SpawnerUnitEntry unitEntry in possibleUnitsToSpawn) {
        unitEntry.Initialize(this);
      }
      TakeUnitTrees(profile.ProfileData);

      SetDefaultSpawnerHandle();
    }

    /// <summary>
    /// Unlike the identifier overload, this sets neither Identifier nor the intensity fields; only
    /// the unit entries, the trees and the default handle are set up.
    /// </summary>
    public void InitSpawner(SpawnerProfile spawnerProfile) {
      this.possibleUnitsToSpawn =
          spawnerProfile.ProfileData.PossibleUnitsToSpawn;

      foreach (SpawnerUnitEntry unitEntry in possibleUnitsToSpawn) {
        unitEntry.Initialize(this);
      }
      TakeUnitTrees(spawnerProfile.ProfileData);

      SetDefaultSpawnerHandle();
    }

    /// <summary>
    /// Links the spawner's decision trees to it, so their nodes read its intensity and sector.
    /// </summary>
    public void Awake() {
      LinkUnitTrees();
    }

    /// <summary>
    /// Takes the profile's decision trees as the spawner's own and links them to it.
    /// </summary>
    private void TakeUnitTrees(SpawnerProfileData profileData) {
      if (profileData.PriorityUnitsTrees == null) return;
      // Keeps the profile's list itself, not a copy. A profile without trees leaves any trees
      // already held in place.
      this.priorityUnitTrees = profileData.PriorityUnitsTrees;
      LinkUnitTrees();
    }

    private void LinkUnitTrees() {
      if (this.priorityUnitTrees == null) return;
      foreach (SpawnerProfileTree profileTree in this.priorityUnitTrees) {
        profileTree.Initialize(this);
      }
    }

    public void OnDestroy() {

    }

    /// <summary>
    /// Cancels the intensity schedule, disposes each unit entry, leaves its sector's spawner list
    /// and disposes the handle before destroying the object.
    /// </summary>
    public void Dispose() {
      RepeatEventScheduler.Cancel(this.intensityIncreaseHandle);

      foreach (SpawnerUnitEntry entry in this.possibleUnitsToSpawn) {
        entry.Dispose();
      }

      if (this.targetSector != null) {
        this.targetSector.spawners.Remove(this);
      }

      this.spawnHandle?.Dispose();

      Destroy(this.gameObject);
      Destroy(this);
    }

    #endregion

    #region BEHAVIOUR

    public void DirectorTick() {
      // Both sides of the non-short-circuit & are evaluated. The tick is skipped only when the
      // target is reached and the sector holds no enemies: with target 5, current 5 and one enemy
      // present, it still tries to spawn.
      if (
        this.currentIntensity >= this.targetIntensity
        & !this.targetSector.HasAnyEnemies()
      ) {
        return;
      }
      // Trees are tried in list order and the first one that yields a unit entry wins, so at most
      // one entry is queued per tick.
      foreach (SpawnerProfileTree profileTree in this.priorityUnitTrees) {
        SpawnerUnitEntry toSpawn = profileTree.PickOneTree().UnitEntry;
        if (toSpawn != null) {
          DebugLogger.Debug(
              $"'{this.targetIntensity}': " +
              $"'{this.Identifier.GetAssetName()}' is attempting to spawn a " +
              $"'{toSpawn.ObjectRef.GetAssetName()}'"
          );
          this.AddSpawnerUnitEntry(toSpawn);
          return;
        }
      }
    }

    #endregion

    #region INTENSITY

    /// <summary>
    /// Only the owner builds and fills the handle. Every client that has a handle then sets
    /// spawnRange on it.
    /// </summary>
    public void SetDefaultSpawnerHandle() {
      if (this.IsMySpawn()) {
        this.spawnHandle?.Dispose();
        this.spawnHandle = new SpawnHandle();
        this.spawnHandle.targetSectorTag = this.targetSector.GetSectorTag();
        this.spawnHandle.spawnType = SpawnHandle.SpawnType.DEFAULT;
        // possibleUnitsToSpawn needs at least one entry here, because the first one is queued on
        // the new handle.
        this.AddSpawnerUnitEntry(possibleUnitsToSpawn[0]);
      }
      // spawnRange is the larger of the sector radius and the height less 100: radius 800 and
      // height 1000 give max(800, 900) = 900. Without a circular path it is 1000.
      if (this.spawnHandle == null) return;
      if (this.targetSector.circularPath is not null) {
        this.spawnHandle.spawnRange = (
            Mathf.Max(
                this.targetSector.circularPath.SectorRadius,
                this.targetSector.circularPath.SectorHeight - 100f
            )
        );
      } else {
        this.spawnHandle.spawnRange = 1000f;
      }
    }

    /// <summary>
    /// A handle given where IsMySpawn() does not hold is ignored, and the current handle is kept.
    /// </summary>
    public void SetSpawnerHandle(SpawnHandle handle) {
      if (this.IsMySpawn()) {
        this.spawnHandle?.Dispose();
        this.spawnHandle = handle;
      }
    }

    public void AddSpawnerUnitEntry(
        SpawnerUnitEntry unitEntry
    ) {
      // An entry spawns at once only when the handle accepts it; its limiters judge it for this
      // spawner.
      if (unitEntry != null) {
        unitEntry.Initialize(this);
        // Records the target intensity at the moment of queueing; later changes to targetIntensity
        // do not reach this int copy.
        unitEntry.SpawnerTargetIntensity = this.targetIntensity;
      }
      if (this.spawnHandle.AddSpawnUnitEntry(unitEntry)) {
        this.SpawnUnitEntry();
      }
    }

    public void SpawnUnitEntry() {
      // When the handle yields an entry, its CombinedIntensity is added: a current intensity of 2
      // plus an entry of 3 gives 5.
      SpawnerUnitEntry entry = this.spawnHandle.TryToSpawn();
      if (entry != null) {
        this.currentIntensity += entry.CombinedIntensity;
        entry.SetSpawner(this);
      }
    }

    public void OnSwarmDroneAdded(Drone drone) {
      drone.GetOpenThrottleHandler().orbitTarget
        = this.targetSector.mainObject;
    }

    /// <summary>
    /// Only the handle's first spawn entry is consulted, so spawnEntries must not be empty. A unit
    /// of that entry's archetype goes straight to RemoveSpawnEntryUnit. Any other unit is looked
    /// for among the virtual pathing units of the entry's directional fold-out paths, and each
    /// matching path's previous entry is passed instead.
    /// </summary>
    public void TrackedUnitDestroyed(OrbitObject unit) {
      UnitEntry targetUnitEntry = spawnHandle.spawnEntries[0].entry;

      if (unit.ArchetypeCSRef().IsInstanceOf(targetUnitEntry.ObjectRef.GUID)) {
        RemoveSpawnEntryUnit(unit, targetUnitEntry);
      } else {
        bool hasSelectedUnit(VirtualPathingUnit u) {
          return u.AUnit == unit;
        }

        IEnumerable<
        FoldOutPath
        > paths = FoldOutPath.GetAllPathsOf(spawnHandle.spawnEntries[0].entry);
        foreach (var path in paths) {
          if (!(
                path.basePath is DirectionalUnitEntry entryToUnit &&
              entryToUnit.VirtualPathingUnits.Any(hasSelectedUnit)
              )) {
            continue;
          }
          RemoveSpawnEntryUnit(
              unit,
              entryToUnit.previous
          );
        }
      }
    }

    public void ToggleIntensityIncreaseOverTime(
      bool toggleOn, int intensityIncrease, float interval
    ) {
      // Computed before either branch, and the previous schedule is cancelled first. Turning on
      // with target 4, increase 2 and interval 10 sets the target to 6 at once and schedules
      // IncreaseTargetIntensityIntervaled with interval 10. Turning off sets the target, increase
      // and interval to 0, not back to earlier values.
      int newTargetInensity = this.targetIntensity + intensityIncrease;
      RepeatEventScheduler.Cancel(this.intensityIncreaseHandle);
      if (toggleOn) {
        this.targetIntensity = newTargetInensity;
        this.targetIntensityIncreasePerInterval = intensityIncrease;
        this.intensityIncreaseInterval = interval;
        this.intensityIncreaseHandle =
            RepeatEventScheduler.Instance.Schedule(IncreaseTargetIntensityIntervaled, interval);
        return;
      }

      this.targetIntensity = 0;
      this.targetIntensityIncreasePerInterval = 0;
      this.intensityIncreaseInterval = 0;
      this.intensityIncreaseHandle?.TryReturn();
    }

    /// <summary>
    /// Unlike AddTargetIntensity, this also calls UpdateNumberOfNpcWanted.
    /// </summary>
    public void SetTargetIntensity(int desiredIntensity) {
      this.targetIntensity = desiredIntensity;
      UpdateNumberOfNpcWanted();
    }

    public void AddTargetIntensity(int intensityIncrease) {
      this.targetIntensity += intensityIncrease;
    }

    /// <summary>
    /// Callback of the schedule set in ToggleIntensityIncreaseOverTime; each run adds
    /// targetIntensityIncreasePerInterval.
    /// </summary>
    public void IncreaseTargetIntensityIntervaled()
        => this.targetIntensity += this.targetIntensityIncreasePerInterval;

    public void SetMaxTargetIntensity(int wantedTargetIntensity) {
      this.maxTargetIntensity = wantedTargetIntensity;
    }

    public void AddMaxTargetIntensity(int targetIntensityIncrease) {
      this.maxTargetIntensity += targetIntensityIncrease;
    }

    #endregion

    #region NETWORKING

    public void OnPhotonInstantiate(PhotonMessageInfo info) {
      // Instantiation data, when given, holds the position, rotation and identifier string in
      // slots 0 to 2. Without it, nothing is initialized here.
      object[] data = this.photonView.InstantiationData;
      if (data == null || data.Length <= 0) return;

      this.transform.position = (Vector3) data[0];
      this.transform.rotation = (Quaternion) data[1];
      this.Identifier = ScriptableObjectRef.GetReferenceImmediate((string) data[2]);

      InitSpawner(this.Identifier);

      // In multiplayer, every client announces the spawner, and only the master client asks the
      // session manager to assign it to the player sector.
      if (GameSession.Instance.IsMultiplayer) {
        RPC_AnnounceNetworkSpawner();

        if (PhotonNetwork.IsMasterClient) {
          GameSessionManager.Instance.RPC_AssignSpawnerToSector(
            GameSessionManager.Instance.photonView.ViewID,
            GameSession.Instance.playerSector.GetSectorTag(),
            this.photonView.ViewID
          );
        }
      }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
      // A leading true flag comes before five values in a fixed order of types: int, float, int,
      // int, float. The reader casts in that same order and returns early on a false flag.
      if (stream.IsWriting) {
        stream.SendNext(true);
        stream.SendNext(this.targetIntensity);
        stream.SendNext(this.currentIntensity);
        stream.SendNext(this.maxTargetIntensity);
        stream.SendNext(this.targetIntensityIncreasePerInterval);
        stream.SendNext(this.intensityIncreaseInterval);
      } else {
        if (!(bool) stream.ReceiveNext()) return;
        this.targetIntensity = (int) stream.ReceiveNext();
        this.currentIntensity = (float) stream.ReceiveNext();
        this.maxTargetIntensity = (int) stream.ReceiveNext();
        this.targetIntensityIncreasePerInterval = (int) stream.ReceiveNext();
        this.intensityIncreaseInterval = (float) stream.ReceiveNext();
      }
    }

    /// <summary>
    /// True when the object's view ID is among the instance IDs of the handle's first spawn entry.
    /// </summary>
    public bool IsMySpawn(
        OrbitObject orbitObject
    ) {
      return this.spawnHandle.spawnEntries[0].instanceIDs.Contains(
        orbitObject.photonView.ViewID
      );
    }

    #region NEWNETWORKKING

    public void OnPlayerEnteredRoom(Player newPlayer) {

    }

    public void OnPlayerLeftRoom(Player otherPlayer) {
    }

    public void OnRoomPropertiesUpdate(PhotonHashtable propertiesThatChanged) {
    }

    public void OnPlayerPropertiesUpdate(
      Player targetPlayer, PhotonHashtable changedProps
    ) {

    }

    /// <summary>
    /// The client that becomes master announces the spawner again.
    /// </summary>
    public void OnMasterClientSwitched(Player newMasterClient) {
      if (newMasterClient == CsPlayer.Local) {
        RPC_AnnounceNetworkSpawner();
      }
    }

    #endregion
    /*! This method is called whenever we would want to use
     * RPC_SpawnerTargetIsMine on a spawner. It encapuslates the original logic
     * in the specified method, as well as handles checking who was the target
     * of the request.
    */
    public void EvaluateIfUnitIsMine(
      OrbitObject candidateTarget
    ) {
      // Only the owner of this spawner's view sends the RPC; other clients do nothing.
      if (this.photonView.IsMine) {
        RPC_SpawnerTargetIsMine(candidateTarget.photonView.ViewID);
      }
    }
    #endregion

    #endregion
  }
}
