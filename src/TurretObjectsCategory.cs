/*
 * Sorts sector objects into this category when they are Turret instances.
 */
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;

public class TurretObjectsCategory : SectorObjectCategory<Turret>
{
    public override bool IsInCategory(object obj)
    {
        return obj is Turret;
    }
}
