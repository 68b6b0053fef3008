namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Drives this client's networked character and holds its local references.
    /// </summary>
    public class NetworkCharacterController
    {
        public NetworkCharacterLocalReferences localReferences { get; } = new NetworkCharacterLocalReferences();
    }
}
