/*
 * Weapon stat asset for a pivot part: it takes the base stat list and appends a RotationSpeed
 * entry keyed by the integer value of StatType.RotationSpeed.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Gameplay;
using Gameplay.Utilities;

[CreateAssetMenu(fileName = "Pivot", menuName = "CG/Composite Weapons/Weapon Stats/Pivot")]
public class PivotStatDescriptor : WeaponStatDescriptor
{
    public ModifiableFloat RotationSpeed;

    public override List<StatBase> BaseStats
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            List<StatBase> stats = base.BaseStats;

            // Appended after the base entries, so RotationSpeed comes last in the list.
            stats.Add(new StatBase((int)StatType.RotationSpeed, RotationSpeed));

            return stats;
        }
    }
}
