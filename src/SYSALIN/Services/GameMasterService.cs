namespace SYSALIN
{
    /// <summary>
    /// Tells whether this client runs the game as its master (the server side of the session).
    /// </summary>
    public class GameMasterService
    {
        public static GameMasterService Get { get; } = new GameMasterService();

        public bool IsMasterClientMode => NetworkManager.IsMasterClient;
    }
}
