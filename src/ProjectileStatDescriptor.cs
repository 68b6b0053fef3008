using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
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

            stats.Add(ProjectileSpeed);
            stats.Add(Range);
            stats.Add(Damage);

            return stats;
        }
    }
}
