using Photon.Pun;
using Photon.Pun.UtilityScripts;
using SYSALIN.Network;

namespace Plugins.FenbeRo.Network
{
    /// <summary>
    /// Primer that remembers who instantiated its object, so subclasses can tell objects of the
    /// local player's team and objects fired by other players apart.
    /// </summary>
    public class FenbeRoObjectPrimer : CloneStarObjectPrimer
    {
        public PhotonMessageInfo InstantiationInfo;

        public override void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            base.OnPhotonInstantiate(info);
            InstantiationInfo = info;
        }

        /// <summary>
        /// Whether the player who instantiated the object is on the local player's team; false
        /// when either has no team.
        /// </summary>
        public bool IsSameTeamObject()
        {
            var sender = InstantiationInfo.Sender;
            if (sender == null || PhotonNetwork.LocalPlayer == null)
            {
                return false;
            }

            var senderTeam = sender.GetPhotonTeam();
            var localTeam = PhotonNetwork.LocalPlayer.GetPhotonTeam();
            return senderTeam != null && localTeam != null && senderTeam.Code == localTeam.Code;
        }

        /// <summary>
        /// Whether the object was instantiated by a player other than the local one.
        /// </summary>
        public bool IsFromAnotherPlayer()
        {
            var sender = InstantiationInfo.Sender;
            return sender != null && PhotonNetwork.LocalPlayer != null && sender.ActorNumber != PhotonNetwork.LocalPlayer.ActorNumber;
        }
    }
}
