namespace SYSALIN.Space
{
    /// <summary>
    /// The player acting as server, by actor number; -1 while there is none.
    /// </summary>
    public class NetworkServerPlayer
    {
        public readonly int playerId;

        public NetworkServerPlayer(int playerId)
        {
            this.playerId = playerId;
        }
    }
}
