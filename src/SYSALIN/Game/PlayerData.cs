using System.Collections.Generic;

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
        /// The user with the name, or null.
        /// </summary>
        public RawPlayerData GetUserFromName(string name)
        {
            return Users.Find(u => u.Name == name);
        }

        /// <summary>
        /// The user with the user id, or null.
        /// </summary>
        public RawPlayerData GetUserFromUserID(string userId)
        {
            return Users.Find(u => u.UserID == userId);
        }
    }
}
