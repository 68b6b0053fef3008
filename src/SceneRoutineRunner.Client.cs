/// <summary>
/// The runner's view of the network client: its server clock.
/// </summary>
public partial class SceneRoutineRunner
{
    /// <summary>
    /// The server's clock as this client sees it.
    /// </summary>
    public class ServerClock
    {
        /// <summary>
        /// The server's time, in seconds.
        /// </summary>
        public double CurrentServerTime => Photon.Pun.PhotonNetwork.Time;
    }

    public readonly ServerClock _client = new ServerClock();
}
