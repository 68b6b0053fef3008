namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// The names under which hit-point changes are raised on the model and view buses.
    /// </summary>
    public static class HitpointsValue
    {
        /// <summary>
        /// Raised with the damaged object and its hit points now; the name of the bus channel
        /// <see cref="SYSALIN.Network.ModelEventBus.OnHitPointsChanged"/>.
        /// </summary>
        public const string VIEW_HIT_POINTS_CHANGED = "OnHitPointsChanged";
    }
}
