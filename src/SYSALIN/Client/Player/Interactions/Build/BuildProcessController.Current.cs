using Photon.Pun;

namespace SYSALIN.Client.Player.Interactions.Build
{
    public partial class BuildProcessController
    {
        /// <summary>
        /// The local player's build process: the last one in the running list that the local
        /// player requested; null when the local player runs none.
        /// </summary>
        public BuildProcess CurrentBuildProcess
        {
            get
            {
                if (PhotonNetwork.LocalPlayer == null)
                    return null;
                int localActor = PhotonNetwork.LocalPlayer.ActorNumber;
                return _buildProcesses.FindLast(p => p.RequesterActorId == localActor);
            }
        }
    }
}
