using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Player as the name markers read it: its user and controller, its data's owner object,
    /// its name, its group and whether it is ready.
    /// </summary>
    public partial class Player
    {
        private PlayerUser _user;
        private PlayerDataAsset _playerDataAsset;

        /// <summary>
        /// The user behind the player and the data the game keeps of them.
        /// </summary>
        public PlayerUser User => _user ??= new PlayerUser(this);

        /// <summary>
        /// The player's data as it belongs to a scene object: its owner is the player's own object.
        /// </summary>
        public PlayerDataAsset PlayerDataAsset => _playerDataAsset ??= new PlayerDataAsset(this);

        /// <summary>
        /// The name the player goes by: its nickname.
        /// </summary>
        public string PlayerName => PlayerNickname;

        /// <summary>
        /// The group the player plays in: the players of the room.
        /// </summary>
        public PlayerGroupData GroupData => new PlayerGroupData(PhotonNetwork.PlayerList);

        /// <summary>
        /// Whether the player's entry in the player list is marked ready; false when it has none.
        /// </summary>
        public bool GetReady()
        {
            var unit = PlayerList.GetPlayerUnitVariablesFromPlayer(PhotonPlayer);
            return unit != null && unit.isReady;
        }
    }

    /// <summary>
    /// The user behind a player.
    /// </summary>
    public class PlayerUser
    {
        public readonly PlayerUserData UserData;

        public PlayerUser(Player player)
        {
            UserData = new PlayerUserData(player);
        }
    }

    /// <summary>
    /// What the game keeps of a player's user: the controller on the player's object.
    /// </summary>
    public class PlayerUserData
    {
        private readonly Player _player;

        public PlayerUserData(Player player)
        {
            _player = player;
        }

        /// <summary>
        /// The player controller on the player's object or under it; null when it has none.
        /// </summary>
        public SYSALIN.Client.Player.PlayerController PlayerController =>
            _player != null ? _player.GetComponentInChildren<SYSALIN.Client.Player.PlayerController>() : null;
    }

    /// <summary>
    /// A player's data as it belongs to a scene object.
    /// </summary>
    public class PlayerDataAsset
    {
        private readonly Player _player;

        public PlayerDataAsset(Player player)
        {
            _player = player;
        }

        /// <summary>
        /// The object the data belongs to: the player's own.
        /// </summary>
        public GameObject Owner => _player != null ? _player.gameObject : null;
    }

    /// <summary>
    /// The players a player plays with.
    /// </summary>
    public class PlayerGroupData
    {
        public readonly List<Photon.Realtime.Player> Members = new List<Photon.Realtime.Player>();

        public PlayerGroupData(IEnumerable<Photon.Realtime.Player> members)
        {
            if (members != null)
            {
                Members.AddRange(members);
            }
        }
    }
}
