/*
 * Sorts sector objects into this category when they are ProximityMine instances.
 */
using SYSALIN.Space;

public class ProximityMineObjectsCategory : SectorObjectCategory<ProximityMine>
{
    public override bool IsInCategory(object obj)
    {
        return obj is ProximityMine;
    }
}
