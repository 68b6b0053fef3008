/*
 * Spawns the decoy as a local, non-networked object MoveDistance ahead of the payload, with the
 * payload's rotation. Example: a payload at (1,0,0) facing +z with MoveDistance 8 puts it at
 * (1,0,8).
 */
using Gameplay.Damage;
using ResourceAssets;
using System;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    public class PayloadDecoyGameplayEffect : PayloadReplaceGameplayEffect
    {
        public float MoveDistance = 8f;

        public override void SpawnObject(MonoBehaviourRef objectToSpawn)
        {
            // move as we know it's non-empty carryable
            var spawned = objectToSpawn.GetPVSpawn(transform.position + (transform.forward * MoveDistance),
                contentMode: SYSALIN.Space.Simulation.PVSpawnContentMode.LocalNonNetworked);

            spawned.transform.rotation = transform.rotation;
        }
    }
}
