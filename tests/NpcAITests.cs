using System.Collections.Generic;
using Gameplay.NPC.AI;
using Photon.Pun;
using UnityEngine;
using Xunit;

/// <summary>
/// The AI of one NPC: a command goes to the first behaviour in priority order that takes it, the
/// active behaviour runs each frame until its end condition holds, and then the default behaviour
/// takes over again. The behaviours here are small ones written on the game's BaseBehaviour, since
/// the game's own Beh* classes wait for the space objects (OrbitObject) to compile.
/// </summary>
public class NpcAITests
{
    /// <summary>Default behaviour: takes no command and never completes, as BehIdle.</summary>
    private class Idle : BaseBehaviour
    {
        public override NPCState State => NPCState.Idle;
        public override void Tick() { }
        public override bool IsCompleted() => false;
        public override bool TryActivateBehaviour(BaseCommand command) => false;
        public override void WriteData(PhotonStream stream, PhotonMessageInfo info) { }
        public override void ReadData(PhotonStream stream, PhotonMessageInfo info) { }
    }

    /// <summary>Carries out CommandMoveTo: flies for a number of frames, then has arrived.</summary>
    private class MoveTo : BaseBehaviour
    {
        public int FramesToArrive = 3;
        public int Frames;
        public Vector3 Destination;

        public override NPCState State => NPCState.Investigating;
        public override void Tick() => Frames++;
        public override bool IsCompleted() => Frames >= FramesToArrive;
        public override void OnBehaviourStart() => Frames = 0;

        public override bool TryActivateBehaviour(BaseCommand command)
        {
            if (command is CommandMoveTo move)
            {
                Destination = move.Position;
                return true;
            }
            return false;
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info) => stream.SendNext(Frames);
        public override void ReadData(PhotonStream stream, PhotonMessageInfo info) => Frames = (int)stream.ReceiveNext();
    }

    /// <summary>
    /// Takes every command but CommandAwait and hands it back to the AI, as BehSpawnReinforcements
    /// does.
    /// </summary>
    private class Reinforce : Idle
    {
        public override bool TryActivateBehaviour(BaseCommand command)
        {
            if (command is CommandAwait)
            {
                return false;
            }
            command.ExecuteOn(ai);
            return true;
        }
    }

    private static NpcAI CreateNpc(params BaseBehaviour[] behaviours)
    {
        var ai = new GameObject("Npc").AddComponent<NpcAI>();
        for (int i = 0; i < behaviours.Length; i++)
        {
            ai.InsertBehaviour(i, behaviours[i]);
        }
        return ai;
    }

    [Fact]
    public void GivenACommandTheNpcSwitchesToTheBehaviourThatCarriesItOut()
    {
        UnityEngine.Engine.Reset();
        var idle = new Idle();
        var move = new MoveTo();
        var ai = CreateNpc(move, idle);
        var changes = new List<BaseBehaviour>();
        ai.OnAIBehaviourChanged += changes.Add;
        UnityEngine.Engine.RunFrames(1);
        Assert.Same(idle, ai.ActiveBehaviour);

        ai.SendCommand(new CommandMoveTo(new Vector3(10, 0, 5)));

        Assert.Same(move, ai.ActiveBehaviour);
        Assert.Same(ai, move.AI);
        Assert.Equal(new Vector3(10, 0, 5), move.Destination);
        Assert.Equal(new BaseBehaviour[] { idle, move }, changes);
    }

    [Fact]
    public void TheFirstBehaviourInPriorityThatTakesTheCommandIsChosen()
    {
        UnityEngine.Engine.Reset();
        var first = new MoveTo();
        var second = new MoveTo();
        var idle = new Idle();
        var ai = CreateNpc(idle);
        ai.InsertBehaviour(0, second);
        ai.AddNewBehaviour(first, 0);

        Assert.True(new CommandMoveTo(Vector3.one).ExecuteOn(ai));
        Assert.Same(first, ai.CurrentBeh);
        Assert.Equal(Vector3.zero, second.Destination);

        // A command that no behaviour takes leaves the running one as it is.
        Assert.False(ai.ExecuteCommand(new CommandWait(5)));
        Assert.Same(first, ai.CurrentBeh);
        Assert.Same(first, ai.GetBehaviour(typeof(MoveTo)));
    }

    [Fact]
    public void WhenTheActiveBehaviourHasEndedTheDefaultTakesOver()
    {
        UnityEngine.Engine.Reset();
        var idle = new Idle();
        var move = new MoveTo { FramesToArrive = 3 };
        var ai = CreateNpc(move, idle);
        ai.SendCommand(new CommandMoveTo(Vector3.forward));

        UnityEngine.Engine.RunFrames(2);
        Assert.Same(move, ai.ActiveBehaviour);
        Assert.NotNull(ai.CurrentCommand);

        UnityEngine.Engine.RunFrames(1);
        Assert.Same(idle, ai.ActiveBehaviour);
        Assert.Null(ai.CurrentCommand);

        // The default never ends.
        UnityEngine.Engine.RunFrames(10);
        Assert.Same(idle, ai.ActiveBehaviour);
    }

    [Fact]
    public void CancellingTheCommandGoesBackToTheDefault()
    {
        UnityEngine.Engine.Reset();
        var idle = new Idle();
        var move = new MoveTo { FramesToArrive = 100 };
        var ai = CreateNpc(move, idle);
        ai.SendCommand(new CommandMoveTo(Vector3.up));

        ai.CancelCurrentCommand();

        Assert.Same(idle, ai.ActiveBehaviour);
        Assert.Null(ai.CurrentCommand);
    }

    [Fact]
    public void BehavioursShareOneDataEntryOfEachType()
    {
        UnityEngine.Engine.Reset();
        var idle = new Idle();
        var move = new MoveTo();
        CreateNpc(move, idle);

        var phase = move.GetSharedData<DataNetworkedPhase>();
        phase.CurrentPhase = 2;

        Assert.Same(phase, idle.GetSharedData<DataNetworkedPhase>());
        Assert.Equal(2, idle.GetSharedData<DataNetworkedPhase>().CurrentPhase);
    }

    [Fact]
    public void AClientFollowsTheActiveBehaviourTheOwnerWrites()
    {
        UnityEngine.Engine.Reset();
        var ownerMove = new MoveTo { FramesToArrive = 100 };
        var owner = CreateNpc(ownerMove, new Idle());
        owner.SendCommand(new CommandMoveTo(Vector3.right));
        UnityEngine.Engine.RunFrames(4);
        var clientMove = new MoveTo();
        var client = CreateNpc(clientMove, new Idle());

        var written = new PhotonStream(true, null);
        owner.OnPhotonSerializeView(written, default);
        client.OnPhotonSerializeView(new PhotonStream(false, written.ToArray()), default);

        Assert.Same(clientMove, client.ActiveBehaviour);
        Assert.Equal(ownerMove.Frames, clientMove.Frames);
    }

    [Fact]
    public void ABehaviourThatHandsTheCommandBackToTheAIDoesNotLoop()
    {
        UnityEngine.Engine.Reset();
        var reinforce = new Reinforce();
        var move = new MoveTo();
        var ai = CreateNpc(reinforce, move, new Idle());

        ai.SendCommand(new CommandMoveTo(Vector3.left));
        Assert.Same(reinforce, ai.ActiveBehaviour);

        Assert.False(ai.ExecuteCommand(new CommandAwait()));
        Assert.Same(reinforce, ai.ActiveBehaviour);
    }
}
