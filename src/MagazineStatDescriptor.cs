/*
 * Weapon stat asset for a magazine part; it adds no stats of its own and returns the base list as
 * it is.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Gameplay.Utilities;

[CreateAssetMenu(fileName = "Magazine", menuName = "CG/Composite Weapons/Weapon Stats/Magazine")]
public class MagazineStatDescriptor : WeaponStatDescriptor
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
