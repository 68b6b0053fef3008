using Gameplay.Power;
using Photon.Pun;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs whose files came in with wave 16: the clone tube (ui-code-client-root job 40).
/// </summary>
[Collection("Engine")]
public class JobsWave16Tests
{
    /// <summary>
    /// ui-code-client-root job 40, clone tube: the local player, once its character has started,
    /// asks to enter an open, free tube; the master takes it in as the tube's occupant and the
    /// callback holds it still.
    /// </summary>
    [Fact]
    public void AStartedPlayerEntersAnOpenFreeCloneTubeAndIsHeldInIt()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The local player registers with the gameplay manager when it wakes.
        new GameObject("GameplayManager").AddComponent<GameplayManager>();
        // The medbay module holding one tube with its entry button and spawn point.
        var moduleObject = new GameObject("CloneTubeModule");
        moduleObject.SetActive(false);
        moduleObject.AddComponent<PhotonView>();
        moduleObject.AddComponent<CloneTubeModule>().PowerDrain = moduleObject.AddComponent<PowerDrain>();
        var tubeObject = new GameObject("CloneTube");
        tubeObject.transform.SetParent(moduleObject.transform);
        tubeObject.AddComponent<PhotonView>();
        var tube = tubeObject.AddComponent<CloneTube>();
        var button = new GameObject("EntryButton");
        button.AddComponent<BoxCollider>();
        tube.entryButton = button.AddComponent<HoldClickerInteractable>();
        tube.SpawnPosition = new GameObject("SpawnPosition").transform;
        moduleObject.SetActive(true);
        // The player's character, spawned at the tube as SpawnSystem.RespawnPlayerInternal does;
        // the engine runs its Awake and Start.
        var prefab = new GameObject(Config.PLAYER_CHARACTER_PREFAB_PATH);
        prefab.SetActive(false);
        prefab.AddComponent<PhotonView>();
        var locomotion = prefab.AddComponent<CustomCharacterLocomotion>();
        prefab.AddComponent<PlayerParameters>();
        prefab.AddComponent<Opsive.Shared.Input.PlayerInput>();
        prefab.AddComponent<CachedFacesAdaptation>();
        prefab.AddComponent<LocalPlayer>().Locomotion = locomotion;
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache[prefab.name] = prefab;
        var player = PhotonNetwork.Instantiate(prefab.name, tube.GetSpawnPosition(), tube.GetSpawnRotation()).GetComponent<LocalPlayer>();
        Engine.RunFrames(1);

        tube.TryEnterClonetube();

        Assert.Same(player, tube.GetOccupant());
        Assert.Same(tube.StateOpenUnavailable, tube.CurrentState);
        Assert.Equal(1, player.ImmobilizationCount);
    }
}
