using SYSALIN.Game.Player;
using SYSALIN.Network;

namespace Gameplay
{
    /// <summary>
    /// Short warnings for the local player: a message added here becomes the local player's
    /// warning property, which the HUD's quick warning shows.
    /// </summary>
    public class QuickInfo
    {
        /// <summary>
        /// The last message added, and what added it.
        /// </summary>
        public string LastMessage { get; private set; }
        public object LastSource { get; private set; }

        public void AddInfo(object source, DefaultableLocalizedString message)
        {
            LastSource = source;
            LastMessage = message != null ? message.String : string.Empty;

            var photonPlayer = LocalPlayer.MainPlayer != null ? LocalPlayer.MainPlayer.PhotonPlayer : null;
            if (photonPlayer != null)
            {
                photonPlayer.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { PropertyNames.WARNING_MESSAGE, LastMessage } });
            }
        }
    }
}
