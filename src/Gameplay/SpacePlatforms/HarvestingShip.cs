namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// The moving platform of a harvesting ship, such as the players' own ship.
    /// </summary>
    public class HarvestingShip : MovingSpacePlatform
    {
    }
}
