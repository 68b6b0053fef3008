using System;

namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// Raised with the local player when they give up control of their character; each handler
        /// returns whether it accepts.
        /// </summary>
        public static event Func<Player, bool> LocalPlayerRelinquishedControlledCharacter;

        /// <summary>
        /// The character this player controls on this client: the player itself when it is the
        /// local player, otherwise null.
        /// </summary>
        public LocalPlayer LocalAvatar => this as LocalPlayer;
    }
}
