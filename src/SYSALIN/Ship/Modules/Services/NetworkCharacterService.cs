namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The networked character of this client.
    /// </summary>
    public class NetworkCharacterService
    {
        public NetworkCharacterController NetworkCharacterController { get; } = new NetworkCharacterController();
    }
}
