/*
 * Add-prefab spawn modifier for circuit breakers; ApplyEffect only calls the base, so it spawns
 * PrefabToAdd exactly as its parent does.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using ResourceAssets;
using UnityEngine;

public class OrbitObjectSpawnModifierAddPrefabCircuitBreakers : OrbitObjectSpawnModifierAddPrefab
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void ApplyEffect(OrbitObject target)
    {
        base.ApplyEffect(target);
    }
}
