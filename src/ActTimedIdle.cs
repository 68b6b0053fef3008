/*
 * Idle action that waits out ActTimer's duration and, on flying NPCs with stopFlight assigned,
 * calls stopFlight.Stop on every tick with OnComplete.Hover.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using Photon.Pun;
using UnityEngine;
using UnityEngine.AI;

public class ActTimedIdle : ActTimer
{
    public FIStop stopFlight;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Tick()
    {
        //Air enemy
        if (stopFlight != null)
        {
            stopFlight.Stop(ai.npc.idealSpeed, ai.simulationTickPeriod, OnComplete.Hover, 2);
        }
    }
}
