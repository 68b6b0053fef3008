/*
 * Weapon stat asset for a projectile part; it appends speed, range and damage to the base stat
 * list, each keyed by its StatType integer.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Gameplay;
using Gameplay.Utilities;

[CreateAssetMenu(fileName = "Projectile", menuName = "CG/Composite Weapons/Weapon Stats/Projectile")]
public class ProjectileStatDescriptor : WeaponStatDescriptor
{
    public ModifiableFloat ProjectileSpeed;
    public ModifiableFloat Range;
    public PipModifiableFloat Damage;

    public override List<StatBase> BaseStats
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            List<StatBase> stats = base.BaseStats;

            // Appended after the base entries in this fixed order: speed, range, damage. Damage is
            // a PipModifiableFloat; the other two are ModifiableFloat.
            stats.Add(new StatBase((int)StatType.ProjectileSpeed, ProjectileSpeed));
            stats.Add(new StatBase((int)StatType.Range, Range));
            stats.Add(new StatBase((int)StatType.Damage, Damage));

            return stats;
        }
    }
}
