/*
 * Weapon stat asset for a mod rack part; it adds no stats of its own and returns the base list as
 * it is.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[CreateAssetMenu(fileName = "ModRack", menuName = "CG/Composite Weapons/Weapon Stats/Mod Rack")]
public class ModRackStatDescriptor : WeaponStatDescriptor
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
