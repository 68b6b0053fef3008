/*
 * Weapon stat asset for a feeder part: it takes the base stat list and appends a FireRate entry
 * keyed by the integer value of StatType.FireRate.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Gameplay;
using Gameplay.Utilities;

[CreateAssetMenu(fileName = "Feeder", menuName = "CG/Composite Weapons/Weapon Stats/Feeder")]
public class FeederStatDescriptor : WeaponStatDescriptor
{
    public PipModifiableFloat FireRate;

    public override List<StatBase> BaseStats
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            List<StatBase> stats = base.BaseStats;

            // Appended after the base entries, so FireRate comes last in the list.
            stats.Add(new StatBase((int)StatType.FireRate, FireRate));

            return stats;
        }
    }
}
