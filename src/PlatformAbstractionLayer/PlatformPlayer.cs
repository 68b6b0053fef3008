using System.Threading.Tasks;
using Photon.Pun;

namespace PlatformAbstractionLayer
{
    /// <summary>
    /// A player of the platform (Steam, console...): their user ID and name. Local is the player
    /// on this machine.
    /// </summary>
    public class PlatformPlayer
    {
        public static readonly PlatformPlayer Local = new PlatformPlayer();

        /// <summary>
        /// The user IDs of players this client has looked up on the platform.
        /// </summary>
        public static readonly System.Collections.Generic.List<UserID> CachedUserIDs = new System.Collections.Generic.List<UserID>();

        public UserID UserID;

        private string _name;

        /// <summary>
        /// The name chosen on the platform, else the Photon nickname.
        /// </summary>
        public string Name => string.IsNullOrEmpty(_name) ? PhotonNetwork.NickName ?? string.Empty : _name;

        public void SetUsername(string name)
        {
            _name = name;
        }

        public Task<User> GetUser()
        {
            return Task.FromResult(new User { Name = Name, UserID = UserID });
        }
    }
}
