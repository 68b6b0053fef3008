namespace SYSALIN.Ship.TargetLocking
{
    /// <summary>
    /// The debug switches of a running game; all off in a normal game.
    /// </summary>
    public class GameDebugConfiguration
    {
        public static GameDebugConfiguration Instance { get; } = new GameDebugConfiguration();

        /// <summary>
        /// True when cheats are on: debug tools may then assign what the game would look up.
        /// </summary>
        public bool UseCheats;
    }
}
