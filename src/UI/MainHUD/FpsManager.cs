namespace Client.Player.Interactions
{
    /// <summary>
    /// Whether the local player is on foot (fps mode) or at a ship's controls.
    /// </summary>
    public class FpsManager
    {
        private static FpsManager _instance;

        public static FpsManager Instance => _instance ??= new FpsManager();

        /// <summary>
        /// True while the player walks in first person.
        /// </summary>
        public bool fpsMode;
    }
}
