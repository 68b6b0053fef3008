using SYSALIN.Ship.Hull;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// Finds the sockets a build acts on: the socket itself, on the module's side, and the build
    /// socket on the other side of the module.
    /// </summary>
    public static class ShopManager
    {
        public static void GetSockets(BuildSocket socket, out BuildSocket sameModuleSocket, out BuildSocket oppositeModuleSocket)
        {
            sameModuleSocket = socket;
            oppositeModuleSocket = socket != null ? socket.AssociatedBuildSocket : null;
        }
    }
}
