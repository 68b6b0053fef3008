namespace Gameplay.NPC.AI
{
    public partial class ActMoveToPoint
    {
        /// <summary>
        /// The distance within which the point counts as reached: the path's reach distance, as
        /// IsDone uses it.
        /// </summary>
        public float farArrivalDistance => toTargetPathData != null ? toTargetPathData.ReachDistance : 0f;
    }
}
