namespace SYSALIN
{
    /// <summary>
    /// The client's running game as the debug window shows it: whether one is running, the ticks
    /// of its session and whether it runs a training configuration.
    /// </summary>
    public class ClientGameManager
    {
        public static ClientGameManager Get { get; } = new ClientGameManager();

        /// <summary>
        /// Whether a client game is in the scene.
        /// </summary>
        public bool Exists => UnityEngine.Object.FindObjectOfType<SYSALIN.Game.ClientGame>() != null;

        public int SessionTicks { get; set; }

        public bool IsTrainingConfig { get; set; }
    }
}
