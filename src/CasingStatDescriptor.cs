/*
 * Weapon stat asset for a casing part; it adds no stats of its own and returns the base list as it
 * is.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[CreateAssetMenu(fileName = "Casing", menuName = "CG/Composite Weapons/Weapon Stats/Casing")]
public class CasingStatDescriptor : WeaponStatDescriptor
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
