/*
 * Sorts sector objects into this category when they are SpaceCraft instances.
 */
using SYSALIN.Space;

public class SpaceCraftObjectCategory : SectorObjectCategory<SpaceCraft>
{
    public override bool IsInCategory(object obj)
    {
        return obj is SpaceCraft;
    }
}
