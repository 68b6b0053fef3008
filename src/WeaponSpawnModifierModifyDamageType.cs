/*
 * Weapon spawn modifier that scales damage by damage type. For each configured
 * DamageTypeModification it multiplies the weapon's modifier for that damage type, and the
 * ballistics spawner's WeaponStats value, by NewMultiplier. Weapons without WeaponData are left
 * untouched.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Gameplay.CompositeWeapons;
using Gameplay.NPC.AI;
using UnityEngine;

public class WeaponSpawnModifierModifyDamageType : Gameplay.Mutators.WeaponSpawnModifier
{
	public List<DamageTypeModification> DamageTypeModifications;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void ApplyEffect(CompositeWeaponModule target)
    {
        if (target.WeaponData == null)
            return;

        foreach (DamageTypeModification modification in DamageTypeModifications)
        {
            target.WeaponData.DamageTypeModifiers[modification.DamageType] *= modification.NewMultiplier;
            // WeaponStats.Value is scaled once per modification, so multipliers of 2 and 1.5 for
            // two damage types multiply it by 3 in total.
            target.BallisticsSpawner.WeaponStats.Value *= modification.NewMultiplier;
        }
    }
}
