namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Where a jumping ship comes out: kept clear of friendly ships, at a distance from the object
    /// it arrives relative to.
    /// </summary>
    public partial struct PositioningConfig
    {
        public float minDistanceFromFriendly;
        public Vector3Range distanceFromParent;
        public PositioningStyle positioningStyle;
    }
}
