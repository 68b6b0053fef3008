using System.Linq;
using Photon.Pun;
using Player = Photon.Realtime.Player;

namespace Gameplay.Chat
{
    /// <summary>
    /// Photon players found by their cloud (user) id.
    /// </summary>
    public static class PlayerExtensions
    {
        /// <summary>
        /// The room's player with this user id; null when none has it.
        /// </summary>
        public static Player CloudIDToPlayer(string cloudID)
        {
            if (string.IsNullOrEmpty(cloudID))
            {
                return null;
            }

            return PhotonNetwork.PlayerList.FirstOrDefault(player => player != null && player.UserId == cloudID);
        }
    }

    /// <summary>
    /// How players' names are shown: GetNickName hands the name to the callback (the player's
    /// nickname; empty for no player).
    /// </summary>
    public class PlayerNameOption
    {
        private static PlayerNameOption instance;

        public static PlayerNameOption Instance
        {
            get => instance ??= new PlayerNameOption();
            set => instance = value;
        }

        public void GetNickName(Player player, System.Action<string> callback)
        {
            callback?.Invoke(player != null ? player.NickName ?? string.Empty : string.Empty);
        }
    }

    /// <summary>
    /// The local player's account on the network: its name and cloud id; null while not connected.
    /// </summary>
    public static class PlayerAccountNetworkContent
    {
        public static NetworkPlayerAccount PlayerAccount
        {
            get
            {
                Player local = PhotonNetwork.LocalPlayer;
                return local != null ? new NetworkPlayerAccount(local.NickName, local.UserId) : null;
            }
        }
    }

    /// <summary>
    /// A player account as the network knows it.
    /// </summary>
    public class NetworkPlayerAccount
    {
        public readonly string Name;
        public readonly string CloudID;

        public NetworkPlayerAccount(string name, string cloudID)
        {
            Name = name;
            CloudID = cloudID;
        }
    }

    /// <summary>
    /// The chat side of the voice service: a text message goes to the voice chat's text channel.
    /// </summary>
    public static class CGVoiceAgent
    {
        /// <summary>
        /// Sends the text on the voice service's text channel (the service names the sender);
        /// false when no voice service runs.
        /// </summary>
        public static bool Chat(string senderName, string text)
        {
            IVoipService service = VoipService.Instance;
            if (service == null)
            {
                SuperLogHandler.LogWarning($"No voice service to send the chat message of {senderName}");
                return false;
            }

            service.SendTextMessage(text);
            return true;
        }
    }

    /// <summary>
    /// The game's log for warnings from the chat and the services under it.
    /// </summary>
    public static class SuperLogHandler
    {
        public static void LogWarning(string message)
        {
            UnityEngine.Debug.LogWarning(message);
        }
    }
}
