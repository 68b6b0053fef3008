/*
 * Sorts sector objects into this category when they are LegacyWeaponProjectile instances.
 */
using SYSALIN.Space;

public class ProjectileObjectsCategory : SectorObjectCategory<LegacyWeaponProjectile>
{
    public override bool IsInCategory(object obj)
    {
        return obj is LegacyWeaponProjectile;
    }
}
