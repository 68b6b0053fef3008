using Gameplay.Ship.VoidJump;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Ui-code-client-root jobs 27 to 52 swept again, each from the entry the engine or the player
/// reaches: the void-jump flow, run statistics, ship stations and the rest left open.
/// </summary>
[Collection("Engine")]
public class UiLateWave4Tests
{
    /// <summary>
    /// Job 44: the crew ship's jump system setting its exit vector puts the ship on autopilot: the
    /// ship keeps the state, and a scenario condition waiting for the autopilot is met, and unmet
    /// again once the vector is cleared.
    /// </summary>
    [Fact]
    public void TheCrewShipsExitVectorMeetsTheAutopilotCondition()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 4401;
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        var jumpSystem = shipObject.AddComponent<VoidJumpSystem>();
        jumpSystem.photonView = shipObject.GetComponent<PhotonView>();
        jumpSystem.PlayerShip = ship;
        shipObject.SetActive(true);
        var autopilot = new PlayerShipVoidJumpState { JumpState = (int)VoidJumpStateKind.Autopilot, classifierOwner = ScriptableObject.CreateInstance<ClassifierData>() };
        autopilot.Activate();

        jumpSystem.ExitVectorSet(true);
        Assert.IsType<VoidJumpTravellingUnstable>(ship.CurrentVoidJumpState);
        Assert.True(autopilot.IsTrue);

        jumpSystem.ExitVectorSet(false);
        Assert.False(autopilot.IsTrue);
        autopilot.Deactivate(true);
    }

    static T MakeCraft<T>(string name, int faction) where T : SpaceCraft
    {
        var craftObject = new GameObject(name);
        craftObject.AddComponent<PhotonView>();
        var craft = craftObject.AddComponent<T>();
        craft.faction = faction;
        return craft;
    }

    /// <summary>
    /// Jobs 31 and 45: the session's statistics count the damage the crew deals to an enemy, the
    /// damage its ship takes, and a crewman's death, but not damage to a craft of its own faction.
    /// </summary>
    [Fact]
    public void DamageDealtAndTakenAndACrewmansDeathCountInTheSessionStatistics()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var kinetic = ScriptableObject.CreateInstance<Gameplay.Damage.DamageType>();
        var table = ScriptableObject.CreateInstance<Gameplay.Damage.DamageTypesTable>();
        table.DamageTypes = new System.Collections.Generic.List<Gameplay.Damage.DamageType> { kinetic };
        Gameplay.Damage.DamageTypesTable.Current = table;
        var session = new GameObject("GameSession");
        session.AddComponent<PhotonView>();
        session.AddComponent<GameSessionTracker>()._statistics = new GameSessionStatistics();
        var crewShip = MakeCraft<PlayerControlledShip>("CrewShip", 2);
        var raider = MakeCraft<SpaceCraft>("Raider", 3);
        var escort = MakeCraft<SpaceCraft>("Escort", 2);
        var crewman = new GameObject("Crewman");
        crewman.SetActive(false);
        crewman.AddComponent<PhotonView>();
        var locomotion = crewman.AddComponent<CustomCharacterLocomotion>();
        crewman.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        crewman.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        crewman.AddComponent<Opsive.Shared.Input.PlayerInput>();
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(crewman.transform);
        crewman.AddComponent<Opsive.UltimateCharacterController.Traits.AttributeManager>().Attributes =
            new[] { new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100) };
        var health = crewman.AddComponent<CustomCharacterHealth>();
        health.DefenseType = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var player = crewman.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player.Locomotion = locomotion;
        player.characterHealth = health;
        crewman.SetActive(true);
        Engine.RunFrames(2);

        raider.ApplyRawDamage(25, crewShip);
        escort.ApplyRawDamage(40, crewShip);
        crewShip.ApplyRawDamage(10, raider);
        player.ApplyHitDamage(500, raider, kinetic, Vector3.zero, Quaternion.identity);

        Assert.Equal(25, GameSessionTracker.Statistics.TotalDamageInflicted);
        Assert.Equal(10, GameSessionTracker.Statistics.TotalShipDamageTaken);
        Assert.Equal(1, GameSessionTracker.Statistics.PlayerDeaths);
    }
}
