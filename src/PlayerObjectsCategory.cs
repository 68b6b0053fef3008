/*
 * Sorts sector objects into this category when they are Player instances.
 */
using SYSALIN.Game.Player;

public class PlayerObjectsCategory : SectorObjectCategory<Player>
{
    public override bool IsInCategory(object obj)
    {
        return obj is Player;
    }
}
