/*
 * Checks both settings of FleeingWhileReinforcing for an NPC whose reinforce behaviour is ordered
 * against a raider already inside its SummonDistance. After 10 s the NPC is still reinforcing, and
 * it has either moved away from the raider or come to a stop.
 */
using System.Collections.Generic;
using Gameplay.NPC.AI;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay job 34: a reinforcer ordered against an enemy within its SummonDistance
/// flees from it while summoning, or stands still when it is set to.
/// </summary>
[Collection("Engine")]
public class ReinforcerFleeTests
{
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AReinforcerFleesOrStandsStillOnceTheEnemyIsWithinSummonDistance(bool fleeing)
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var summoner = new GameObject("Summoner");
        summoner.AddComponent<PhotonView>();
        summoner.AddComponent<AIOrbitObject>();
        var profile = ScriptableObject.CreateInstance<SpawnerProfile>();
        profile.ProfileData = new SpawnerProfileData { Identifier = new ResourceAssets.ScriptableObjectRef(), InitialTargetIntensity = 3, MaxTargetIntensity = 3, PossibleUnitsToSpawn = new List<SpawnerUnitEntry>() };
        var reinforce = new BehSpawnReinforcements { profile = profile, isSetupByProfile = true, duration = 30, MaxReinforceDistance = 200f, SummonDistance = 400f, FleeingWhileReinforcing = fleeing, MaximumFleeDistance = 600f, ModifiersWhenCloseBy = new List<StatMod>() };
        var ai = summoner.AddComponent<NpcAI>();
        ai.InsertBehaviour(0, reinforce);
        ai.InsertBehaviour(1, new BehIdle());
        var mover = new MovementControllerHumanlike { MaxSpeed = 40f, Acceleration = 20f, MaxAngularVelocity = 90f, AngularVelocityAcceleration = 90f };
        ai.MovementController = mover;
        var raider = new GameObject("Raider");
        raider.AddComponent<PhotonView>();
        var raiderCraft = raider.AddComponent<SpaceCraft>();
        // At 300 the raider is inside the 400 SummonDistance from the start.
        raiderCraft.transform.position = new Vector3(0, 0, 300);
        Engine.RunFrames(1);
        // The mover is first aimed at the raider, so a zero velocity at the end shows the
        // reinforce behaviour replaced that instruction.
        mover.SetInstruction(new FITowardsTarget { NearTarget = raiderCraft.transform.position, FarTarget = raiderCraft.transform.position });

        Assert.True(ai.ExecuteCommand(new CommandAttack(raiderCraft)));
        // 600 frames are 10 s of reinforcing.
        Engine.RunFrames(600);

        Assert.Same(reinforce, ai.ActiveBehaviour);
        Assert.True(reinforce.reinforceAction.IsReinforcing);
        if (fleeing)
            Assert.True(Vector3.Distance(summoner.transform.position, raiderCraft.transform.position) > 500f);
        else
            Assert.Equal(Vector3.zero, mover.Velocity);
    }
}
