using System.Collections.Generic;
using System.Linq;
using Photon.Pun;

namespace SYSALIN.Game
{
    /// <summary>
    /// The users known to this game: their names, user ids and actor numbers.
    /// </summary>
    public partial class PlayerData
    {
        public static PlayerData instance = new PlayerData();

        public readonly List<RawPlayerData> Users = new List<RawPlayerData>();

        public void AddUser(RawPlayerData user)
        {
            Users.RemoveAll(u => u.ActorID == user.ActorID);
            Users.Add(user);
        }

        /// <summary>
        /// The user with the name, recorded or in the room, or null.
        /// </summary>
        public RawPlayerData GetUserFromName(string name)
        {
            return Users.Find(u => u.Name == name) ?? FromRoom(p => p.NickName == name);
        }

        /// <summary>
        /// The user with the user id, recorded or in the room, or null.
        /// </summary>
        public RawPlayerData GetUserFromUserID(string userId)
        {
            return Users.Find(u => u.UserID == userId) ?? FromRoom(p => p.UserId == userId);
        }

        private static RawPlayerData FromRoom(System.Func<Photon.Realtime.Player, bool> match)
        {
            var player = PhotonNetwork.CurrentRoom?.Players.Values.FirstOrDefault(match);
            return player == null ? null : new RawPlayerData { Name = player.NickName, UserID = player.UserId, ActorID = player.ActorNumber };
        }
    }
}
