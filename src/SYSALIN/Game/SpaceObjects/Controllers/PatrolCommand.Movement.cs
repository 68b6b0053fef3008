namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The patrol band as the movement helpers read it: how near and how far from the patrolled
    /// centre a ship moves, and the height band that follows from it.
    /// </summary>
    public partial struct PatrolCommand
    {
        /// <summary>
        /// The nearest distance from the patrolled centre a ship moves to.
        /// </summary>
        public float MinMovementDist => minPatrolDistance;

        /// <summary>
        /// The farthest distance from the patrolled centre a ship moves to.
        /// </summary>
        public float MaxMovementDist => maxPatrolDistance;

        /// <summary>
        /// The lowest height above the patrolled body's centre: the near edge of the patrol band.
        /// </summary>
        public float LowestHeightFromPlanetCenter => minPatrolDistance;

        /// <summary>
        /// The highest height above the patrolled body's centre: the far edge of the patrol band.
        /// </summary>
        public float HighestHeightFromPlanetCenter => maxPatrolDistance;
    }
}
