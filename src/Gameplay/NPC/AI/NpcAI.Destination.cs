namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// True once the move the NPC runs has brought it to its point: the active move action's,
        /// else the point of the running BehReachPoint; false while no move runs.
        /// </summary>
        public bool HasReachedCurrentDestination()
        {
            if (ActiveAction is ActBaseMove move)
            {
                return move.IsDone();
            }

            return CurrentBeh is BehReachPoint reach && reach.actMoveAction != null && reach.actMoveAction.IsDone();
        }
    }
}
