/*
 * Mutator effect that applies its serialized weapon spawn modifier when the mutator activates and
 * removes that same instance when it deactivates.
 */
using System.Runtime.CompilerServices;
using Gameplay.NPC.AI;
using ResourceAssets;
using UnityEngine;

public class MutatorEffectModifyWeaponSpawn : Gameplay.Mutators.MutatorEffectWeapon
{
    /// <summary>
    /// SerializeReference lets this field hold any WeaponSpawnModifier subclass, such as
    /// WeaponSpawnModifierModifyDamageType.
    /// </summary>
    [SerializeReference]
    public Gameplay.Mutators.WeaponSpawnModifier SpawnModifier = null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnMutatorActivated()
    {
        ApplySpawnModifier(SpawnModifier);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnMutatorDeactivated()
    {
        RemoveSpawnModifier(SpawnModifier);
    }
}
