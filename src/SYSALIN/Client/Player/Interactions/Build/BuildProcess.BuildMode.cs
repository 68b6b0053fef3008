using SYSALIN.Ship.Hull;

namespace SYSALIN.Client.Player.Interactions.Build
{
    public abstract partial class BuildProcess
    {
        /// <summary>
        /// True from the start of the process until DisableBuildMode is called.
        /// </summary>
        public bool BuildModeEnabled { get; private set; } = true;

        /// <summary>
        /// The size of the socket the process works on; None without a socket.
        /// </summary>
        public BuildSize GetBuildSize()
        {
            return Socket != null ? Socket.Size : BuildSize.None;
        }

        /// <summary>
        /// Leaves build mode for this process.
        /// </summary>
        public void DisableBuildMode()
        {
            BuildModeEnabled = false;
        }
    }
}
