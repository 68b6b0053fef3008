using System;
using System.Collections.Generic;
using Photon.Pun;
using SYSALIN.Network;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The players in the room as the local player sees them: who is there, and the game bus's
    /// news of players joining and leaving.
    /// </summary>
    public partial class LocalPlayer
    {
        /// <summary>
        /// Players the game's model bus reports joining; nothing is subscribed while no game runs.
        /// </summary>
        public event Action<Player> OnPlayerAdded
        {
            add
            {
                var channel = ClientGame.Current?.ModelEventBus?.OnPlayerAdded;
                if (channel != null) channel.actionEvent += value;
            }
            remove
            {
                var channel = ClientGame.Current?.ModelEventBus?.OnPlayerAdded;
                if (channel != null) channel.actionEvent -= value;
            }
        }

        /// <summary>
        /// Players the game's model bus reports leaving.
        /// </summary>
        public event Action<Player> OnPlayerRemoved
        {
            add
            {
                var channel = ClientGame.Current?.ModelEventBus?.OnPlayerRemoved;
                if (channel != null) channel.actionEvent += value;
            }
            remove
            {
                var channel = ClientGame.Current?.ModelEventBus?.OnPlayerRemoved;
                if (channel != null) channel.actionEvent -= value;
            }
        }

        /// <summary>
        /// The players in the room now, the local one among them.
        /// </summary>
        public IReadOnlyList<Photon.Realtime.Player> CurrentPlayers => PhotonNetwork.PlayerList ?? Array.Empty<Photon.Realtime.Player>();
    }
}
