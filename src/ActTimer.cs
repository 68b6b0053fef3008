/*
 * Base action that finishes after IdleTime seconds, counted in AI simulation ticks. Reset records
 * the agent's current tick, and IsDone compares the ticks elapsed since then with IdleTimeTicks,
 * so Reset must run before IsDone gives a meaningful answer.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using Photon.Pun;
using UnityEngine;
using UnityEngine.AI;

public class ActTimer : BaseAction
{
	public float IdleTime;

	public int idleStartTime;
    public int IdleTimeTicks
    {
        // Rounds up, so a partial tick counts as a whole one: IdleTime 1.0 with a tick period of
        // 0.3 gives 3.33, which becomes 4 ticks; IdleTime 0 gives 0, and IsDone is true right
        // after Reset.
        get => Mathf.CeilToInt(IdleTime / ai.simulationTickPeriod);
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
    public override void Tick()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsDone()
    {
        return ai.agent.tick - idleStartTime >= IdleTimeTicks;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Reset()
    {
        base.Reset();
        idleStartTime = ai.agent.tick;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
    {
        base.WriteData(stream, info);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
    {
        base.ReadData(stream, info);
    }
}
