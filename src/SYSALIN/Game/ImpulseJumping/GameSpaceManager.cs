using SYSALIN.Space;

namespace SYSALIN.Game.ImpulseJumping
{
    /// <summary>
    /// The space the client plays in: which sector is active.
    /// </summary>
    public class GameSpaceManager
    {
        public static GameSpaceManager Instance { get; } = new GameSpaceManager();

        /// <summary>
        /// The id of the client's sector; -1 without a game mode.
        /// </summary>
        public int ActiveSectorId
        {
            get
            {
                var controller = GameModeController.Instance;
                return controller != null ? controller.GetSectorIndex(GameSessionSector.ClientSector) : -1;
            }
        }
    }
}
