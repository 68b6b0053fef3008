using Photon.Pun;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The void drive's network side: its photon view, whether it has one (a mod without
    /// networking runs everything at once), and its place among the void jump system's hooks.
    /// </summary>
    public partial class VoidDriveModule
    {
        /// <summary>
        /// Whether the engines are switched on.
        /// </summary>
        [System.NonSerialized]
        public bool engineOnState;

        /// <summary>
        /// The drive's index among the void jump system's hooks; -1 until it is registered.
        /// </summary>
        [System.NonSerialized]
        public int _voidJumpSystemHookIndex = -1;

        public PhotonView _photonView => photonView;

        public PhotonView PhotonView => photonView;

        public bool HasPhotonView => photonView != null;

        public void SetVoidJumpSystemHookIndex(int index)
        {
            _voidJumpSystemHookIndex = index;
        }
    }
}
