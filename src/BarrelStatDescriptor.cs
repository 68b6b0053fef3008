/*
 * Weapon stat asset for a barrel part: it takes the base stat list and appends an Accuracy entry
 * keyed by the integer value of StatType.Accuracy.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Gameplay;
using Gameplay.Utilities;

[CreateAssetMenu(fileName = "Barrel", menuName = "CG/Composite Weapons/Weapon Stats/Barrel")]
public class BarrelStatDescriptor : WeaponStatDescriptor
{
    public PipModifiableFloat Accuracy;

    public override List<StatBase> BaseStats
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            List<StatBase> stats = base.BaseStats;

            // Appended after the base entries, so Accuracy comes last in the list.
            stats.Add(new StatBase((int)StatType.Accuracy, Accuracy));

            return stats;
        }
    }
}
