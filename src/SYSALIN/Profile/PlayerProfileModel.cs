using System.Threading.Tasks;
using Photon.Pun;

namespace SYSALIN.Profile
{
    /// <summary>
    /// The signed-in player's profile as the voice and text chat read it: id, nickname and the
    /// communication permissions of the account.
    /// </summary>
    public class PlayerProfileModel
    {
        private static PlayerProfileModel _instance;

        public static PlayerProfileModel instance => _instance ??= new PlayerProfileModel();

        public readonly EventVariable<string> id = new EventVariable<string>();

        public string nickname;

        /// <summary>
        /// Whether the account may use text and voice chat.
        /// </summary>
        public bool dataBlockCommunicationAllowed = true;

        /// <summary>
        /// Whether the account may hear other players' microphones.
        /// </summary>
        public bool dataBlockCanListenMicrophone = true;

        public static PlayerProfileModel GetPlayerProfile() => instance;

        /// <summary>
        /// The nickname set on the profile, else the Photon nickname.
        /// </summary>
        public static string GetPlayerNickname()
        {
            return string.IsNullOrEmpty(instance.nickname) ? PhotonNetwork.NickName : instance.nickname;
        }

        /// <summary>
        /// Whether the account's communication permission allows chat.
        /// </summary>
        public static Task<bool> dataBlockCommunication()
        {
            return Task.FromResult(instance.dataBlockCommunicationAllowed);
        }
    }
}
