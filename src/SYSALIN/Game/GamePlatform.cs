using Gameplay.SpacePlatforms;

namespace SYSALIN.Game
{
    /// <summary>
    /// A space platform of the game: a ship the local player can stand on, friendly or not.
    /// </summary>
    public class GamePlatform : SpacePlatform
    {
        public bool IsFriendly;
    }
}
