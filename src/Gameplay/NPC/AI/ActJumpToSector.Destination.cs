namespace Gameplay.NPC.AI
{
    public partial class ActJumpToSector
    {
        /// <summary>
        /// The jump the NPC joined when the order came (the ship's current jump); null when it
        /// joined none.
        /// </summary>
        [System.NonSerialized]
        public VoidJumpInstanceData JoinedVoidJump;

        /// <summary>
        /// True once the jump has brought the craft out at the destination (arriving or finished).
        /// </summary>
        public bool HasReachedDestination => CurrentJumpPhase == JumpPhase.Arriving || CurrentJumpPhase == JumpPhase.Finished;
    }
}
