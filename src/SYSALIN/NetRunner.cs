using System;
using SYSALIN.Game.Player;
using ToolClasses;

namespace SYSALIN
{
    /// <summary>
    /// Runs the networked game: its configuration assigns the players' networked assets once the
    /// players exist.
    /// </summary>
    public class NetRunner : Singleton<NetRunner>
    {
        public static readonly NetRunnerConfiguration Configuration = new NetRunnerConfiguration();

        /// <summary>
        /// Destroys the runner's container object (the networked game's scene root) once the game
        /// is left; the next game makes a new one.
        /// </summary>
        public void DestroyContainer()
        {
            if (this != null && gameObject != null)
            {
                UnityEngine.Object.Destroy(gameObject);
            }
        }

        /// <summary>
        /// The networked game's configuration: the local player its assets are assigned to.
        /// </summary>
        public class NetRunnerConfiguration
        {
            public LocalPlayer AssetsOwner { get; private set; }

            public event Action<LocalPlayer> OnPlayerAssetsAssigned;

            /// <summary>
            /// Assigns the assets to the player after it has been spawned; nothing while there is
            /// no player.
            /// </summary>
            public void LateAssignPlayerAssets(LocalPlayer player)
            {
                if (player == null) return;
                AssetsOwner = player;
                OnPlayerAssetsAssigned?.Invoke(player);
            }
        }
    }
}
