/*
 * Runs an NPC whose reinforcement behaviour is ahead of idle against a raider whose distance the
 * test sets. It checks that flight starts only once the raider comes inside SummonDistance, and
 * that a later attack from far away does not carry the earlier flight over. The raider is moved
 * between frame runs to change the range.
 */
using System.Collections.Generic;
using Gameplay.NPC.AI;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay job 34: a reinforcer starts to flee once its enemy comes within
/// SummonDistance, and a new attack with the enemy far away does not carry the old flight over.
/// </summary>
[Collection("Engine")]
public class ReinforcerFleeResetTests
{
    [Fact]
    public void AReinforcerFleesOnceTheEnemyComesNearAndNotOnANewAttackFromAfar()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var summoner = new GameObject("Summoner");
        summoner.AddComponent<PhotonView>();
        summoner.AddComponent<AIOrbitObject>();
        var profile = ScriptableObject.CreateInstance<SpawnerProfile>();
        profile.ProfileData = new SpawnerProfileData { Identifier = new ResourceAssets.ScriptableObjectRef(), InitialTargetIntensity = 3, MaxTargetIntensity = 3, PossibleUnitsToSpawn = new List<SpawnerUnitEntry>() };
        // Summons within 400 and flees no further than 600.
        var reinforce = new BehSpawnReinforcements { profile = profile, isSetupByProfile = true, duration = 30, MaxReinforceDistance = 200f, SummonDistance = 400f, FleeingWhileReinforcing = true, MaximumFleeDistance = 600f, ModifiersWhenCloseBy = new List<StatMod>() };
        var ai = summoner.AddComponent<NpcAI>();
        ai.InsertBehaviour(0, reinforce);
        ai.InsertBehaviour(1, new BehIdle());
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 40f, Acceleration = 20f, MaxAngularVelocity = 90f, AngularVelocityAcceleration = 90f };
        var raider = new GameObject("Raider");
        raider.AddComponent<PhotonView>();
        var raiderCraft = raider.AddComponent<SpaceCraft>();
        // At 800 the raider is twice the 400 SummonDistance away, so no flight starts.
        raiderCraft.transform.position = new Vector3(0, 0, 800);
        Engine.RunFrames(1);

        Assert.True(ai.ExecuteCommand(new CommandAttack(raiderCraft)));
        Engine.RunFrames(60);
        Assert.False(reinforce.fleeAction.InProgress);

        // At 300 the raider is inside 400, so flight begins during the next 5 s and the gap is
        // expected to exceed 350.
        raiderCraft.transform.position = new Vector3(0, 0, 300);
        Engine.RunFrames(300);
        Assert.True(reinforce.fleeAction.InProgress);
        Assert.True(Vector3.Distance(summoner.transform.position, raiderCraft.transform.position) > 350f);

        // Placed 900 from where the summoner now is, well outside 400.
        raiderCraft.transform.position = summoner.transform.position + new Vector3(0, 0, 900);
        Assert.True(ai.ExecuteCommand(new CommandAttack(raiderCraft)));
        // The summoner's position at the new order is the reference for how far it moves
        // afterwards.
        var whereOrdered = summoner.transform.position;
        Engine.RunFrames(300);
        Assert.False(reinforce.fleeAction.InProgress);
        // With no flight, the summoner moves less than 60 units in those 5 s.
        Assert.True(Vector3.Distance(whereOrdered, summoner.transform.position) < 60f);
    }
}
