/*
 * Spawn modifier that adds a networked copy of PrefabToAdd at the target's position and rotation,
 * inside the target's space zone.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;

public class OrbitObjectSpawnModifierAddPrefab : Gameplay.Mutators.OrbitObjectSpawnModifier
{
    public ResourceAssets.GameObjectRef PrefabToAdd;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void ApplyEffect(SYSALIN.Space.OrbitObject target)
    {
        GameObject go = PrefabToAdd.SpawnPhotonObject(target.transform.position, target.transform.rotation, target.SpaceZone);
        // Unity gives instances a "(Clone)" suffix; replacing it with "(Mutator)" marks objects
        // added by this modifier.
        go.name = go.name.Replace("(Clone)", "(Mutator)");
    }
}
