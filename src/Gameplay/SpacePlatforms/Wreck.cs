namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// The platform of a wreck the players can board.
    /// </summary>
    public class Wreck : SpacePlatform
    {
    }
}
