namespace SYSALIN.Ship.Modules
{
    public partial class FabricatorModule
    {
        /// <summary>
        /// The recycler beside this fabricator's printer.
        /// </summary>
        public CarryableRecycler carryableRecycler = new CarryableRecycler();

        /// <summary>
        /// Whether the crew lets the fabricator auto-recycle once its tier unlocks it (the recycle
        /// tab's auto-recycle toggle).
        /// </summary>
        [System.NonSerialized]
        public bool AutoRecycleAllowed = true;

        /// <summary>
        /// Allows or forbids auto-recycling on this fabricator for every client.
        /// </summary>
        public void SetAutoRecycleAllowance(bool allowed)
        {
            photonView.RPC(nameof(AutoRecycleAllowanceChanged), Photon.Pun.RpcTarget.All, allowed);
        }

        [Photon.Pun.PunRPC]
        public void AutoRecycleAllowanceChanged(bool allowed)
        {
            AutoRecycleAllowed = allowed;
        }
    }
}
