namespace SYSALIN.Client.Player.Interactions.Build
{
    /// <summary>
    /// Turns a build mode into the index of its socket: a hull and a socket manager keep one socket
    /// per build mode, in the order of the modes.
    /// </summary>
    public class TypeIdManager
    {
        public static TypeIdManager Instance { get; } = new TypeIdManager();

        public long GetTypeIndex(BuildMode buildMode)
        {
            return (long)buildMode;
        }
    }
}
