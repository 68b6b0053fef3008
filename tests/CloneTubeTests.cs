using Gameplay.Power;
using Photon.Pun;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules;
using UnityEngine;
using Xunit;

/// <summary>
/// The clone tube (ui-code-client-root job 40).
/// </summary>
[Collection("Engine")]
public class CloneTubeTests
{
    /// <summary>
    /// ui-code-client-root job 40, clone tube: the local player, once its character has started,
    /// asks to enter an open, free tube; the master takes it in as the tube's occupant and the
    /// callback holds it still; the tube heals it, then lets it out free to move when it asks
    /// from inside.
    /// </summary>
    [Fact]
    public void AStartedPlayerEntersAnOpenFreeCloneTubeIsHealedAndLeavesFree()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The local player registers with the gameplay manager when it wakes.
        new GameObject("GameplayManager").AddComponent<GameplayManager>();
        // The medbay module holding one tube with its entry button and spawn point.
        var moduleObject = new GameObject("CloneTubeModule");
        moduleObject.SetActive(false);
        moduleObject.AddComponent<PhotonView>();
        var module = moduleObject.AddComponent<CloneTubeModule>();
        module.PowerDrain = moduleObject.AddComponent<PowerDrain>();
        module._biomassAmount = 100;
        module.RegenSpeed = new Gameplay.Utilities.ModifiableFloat(10f);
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
        prefab.AddComponent<CachedHealthReference>();
        prefab.AddComponent<Opsive.UltimateCharacterController.Traits.AttributeManager>();
        prefab.AddComponent<CustomCharacterHealth>();
        prefab.AddComponent<LocalPlayer>().Locomotion = locomotion;
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache[prefab.name] = prefab;
        var player = PhotonNetwork.Instantiate(prefab.name, tube.GetSpawnPosition(), tube.GetSpawnRotation()).GetComponent<LocalPlayer>();
        Engine.RunFrames(1);

        tube.TryEnterClonetube();

        Assert.Same(player, tube.GetOccupant());
        Assert.Same(tube.StateOpenUnavailable, tube.CurrentState);
        Assert.Equal(1, player.ImmobilizationCount);
        // Healing asked for while the door is still shutting is ignored.
        tube.ActivateAbility();
        Assert.Same(tube.StateOpenUnavailable, tube.CurrentState);

        // Once TIME_TO_RELEASE_PLAYER has passed the tube is ready: the hurt occupant is healed
        // a step of the regeneration speed each second (the default BaseHealSpeed) to full, using
        // biomass.
        Engine.RunFrames(60);
        var health = player.GetAttributeReference().GetAttribute("Health");
        health.Value = 40f;
        tube.ActivateAbility();
        Assert.Same(tube.StateHealing, tube.CurrentState);
        Engine.RunFrames(90);
        Assert.Equal(50f, health.Value);
        Engine.RunFrames(300);
        Assert.Equal(100f, health.Value);
        Assert.Equal(40, module._biomassAmount);
        Assert.Same(tube.StateOpenAvailable, tube.CurrentState);

        // Asking to open from inside lets the player out, free to move.
        tube.RequestOpenDoorFromInside();
        Engine.RunFrames(60);
        Assert.Null(tube.GetOccupant());
        Assert.Equal(0, player.ImmobilizationCount);
        Assert.True(player.Locomotion.enabled);
        Assert.True(player.GetComponent<Opsive.Shared.Input.PlayerInput>().enabled);
        Assert.Same(tube.StateOpenAvailable, tube.CurrentState);
    }
}
