/*
 * Weapon stat asset for a scope part; it adds no stats of its own and returns the base list as it
 * is.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Scope", menuName = "CG/Composite Weapons/Weapon Stats/Scope")]
public class ScopeStatDescriptor : WeaponStatDescriptor
{
    public override List<StatBase> BaseStats
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            List<StatBase> stats = base.BaseStats;

            return stats;
        }
    }
}
