using Gameplay.NPC.AI;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's own NPC behaviours on the AI: an attack command puts the NPC on BehApproachTarget,
/// which flies at the command's target (or the NPC's own target) until it is within reach, and
/// then BehIdle, the default, takes over. The aggro handler picks which enemy the NPC turns on.
/// </summary>
[Collection("Engine")]
public class NpcBehaviourTests
{
    private static NpcAI CreateNpc(BehApproachTarget approach)
    {
        var ai = new GameObject("Npc").AddComponent<NpcAI>();
        ai.InsertBehaviour(0, approach);
        ai.InsertBehaviour(1, new BehIdle());
        return ai;
    }

    private static OrbitObject CreateShip(string name, Vector3 position)
    {
        var go = new GameObject(name);
        go.AddComponent<PhotonView>();
        var ship = go.AddComponent<OrbitObject>();
        ship.transform.position = position;
        return ship;
    }

    [Fact]
    public void AnAttackCommandPutsTheNpcOnApproachingItsTarget()
    {
        Engine.Reset();
        var approach = new BehApproachTarget();
        var ai = CreateNpc(approach);
        var raider = CreateShip("Raider", new Vector3(0, 0, 500));
        Engine.RunFrames(1);
        Assert.IsType<BehIdle>(ai.ActiveBehaviour);

        ai.SendCommand(new CommandAttack(raider));
        Engine.RunFrames(3);

        Assert.Same(approach, ai.ActiveBehaviour);
        Assert.Equal(NPCState.Approach, ai.ActiveBehaviour.State);
        Assert.Same(raider, approach.Target);
    }

    // The command's own target comes first; a command without one falls back to the NPC's target.
    [Fact]
    public void TheApproachTargetIsTheCommandsElseTheNpcsOwn()
    {
        Engine.Reset();
        var approach = new BehApproachTarget();
        var ai = CreateNpc(approach);
        var aggressor = CreateShip("Aggressor", new Vector3(0, 0, 300));
        var ordered = CreateShip("Ordered", new Vector3(300, 0, 0));
        ai.Target = aggressor;

        ai.SendCommand(new CommandAttack(ordered));
        Assert.Same(ordered, approach.Target);

        ai.SendCommand(new CommandAggressiveMove(null));
        Assert.Same(approach, ai.ActiveBehaviour);
        Assert.Same(aggressor, approach.Target);
    }

    // The approach ends once the target is within reach, or at once when there is nothing to approach.
    [Fact]
    public void TheApproachEndsWithinReachOrWithoutATarget()
    {
        Engine.Reset();
        var approach = new BehApproachTarget();
        var ai = CreateNpc(approach);
        var raider = CreateShip("Raider", new Vector3(0, 0, 500));
        ai.SendCommand(new CommandAttack(raider));
        Engine.RunFrames(2);
        Assert.Same(approach, ai.ActiveBehaviour);

        raider.transform.position = ai.transform.position;
        Engine.RunFrames(1);
        Assert.IsType<BehIdle>(ai.ActiveBehaviour);
        Assert.Null(ai.CurrentCommand);

        ai.SendCommand(new CommandAggressiveMove(null));
        Assert.Same(approach, ai.ActiveBehaviour);
        Assert.Null(approach.Target);
        Engine.RunFrames(1);
        Assert.IsType<BehIdle>(ai.ActiveBehaviour);
    }

    // A new enemy starts at a small aggro; the leader changes only on strictly more aggro; a
    // destroyed enemy's entry is dropped.
    [Fact]
    public void TheEnemyWithTheMostAggroIsTheOneTheNpcTurnsOn()
    {
        Engine.Reset();
        var ai = new GameObject("Npc").AddComponent<NpcAI>();
        var aggro = new AggroHandler();
        aggro.Initialize(ai);
        var first = CreateShip("First", Vector3.zero);
        var second = CreateShip("Second", Vector3.one);

        aggro.IncreaseAggroToEnemy(first, 1f);
        aggro.IncreaseAggroToEnemy(second, 1f);
        Assert.Same(first, aggro.HighestAggroEnemy);
        Assert.Equal(1.1f, aggro.AggroEntries[first], 4);

        aggro.IncreaseAggroToEnemy(second, 0.5f);
        Assert.Same(second, aggro.HighestAggroEnemy);
        Assert.Equal(1.6f, aggro.highestAggroAmount, 4);

        aggro.OrbitObjectDestroyed(first);
        Assert.False(aggro.AggroEntries.ContainsKey(first));
    }
}
