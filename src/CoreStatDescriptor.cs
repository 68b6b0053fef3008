/*
 * Weapon stat asset for a core part; it returns the base stat list as it is.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Gameplay.Utilities;

[CreateAssetMenu(fileName = "Core", menuName = "CG/Composite Weapons/Weapon Stats/Core")]
public class CoreStatDescriptor : WeaponStatDescriptor
{
    /// <summary>
    /// Held as a plain field; BaseStats does not put it in the list.
    /// </summary>
    public int PowerRequirement;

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
