namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The game's definitions: the platform the player's ship is built on.
    /// </summary>
    public class GameDatabase
    {
        /// <summary>
        /// A platform definition: its platform in the scene.
        /// </summary>
        public class PlatformDefinition
        {
            public GamePlatform gamePlatform;
        }

        public static GameDatabase I;

        public PlatformDefinition platformDefinition;
    }
}
