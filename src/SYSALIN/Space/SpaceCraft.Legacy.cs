namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        public SYSALIN.Client.Player.PlayerController PlayerController => GetComponentInChildren<SYSALIN.Client.Player.PlayerController>();

        /// <summary>
        /// The id of the object this craft belongs to: its owner's, or its own when it stands alone.
        /// </summary>
        public int OwnerObjectId => Owner != null ? Owner.GetId() : GetId();
    }
}
