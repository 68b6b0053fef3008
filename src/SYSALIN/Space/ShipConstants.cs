namespace SYSALIN.Space
{
    /// <summary>
    /// Fixed numbers of ship combat: shield timing and the distances around sectors and
    /// encounters.
    /// </summary>
    public static class ShipConstants
    {
        /// <summary>
        /// Milliseconds the shield's hit effect plays before a recharge may start.
        /// </summary>
        public const int SHIELD_ACTIVE_VFX_DELAY = 500;

        /// <summary>
        /// Seconds a full recharge takes, seconds between recharge steps, and seconds the
        /// generator waits after a break.
        /// </summary>
        public const float SHIELD_RECHARGE_SECONDS = 5f;
        public const float SHIELD_RECHARGE_DELAY = 0.1f;
        public const float SHIELD_DOWNTIME_NORMAL = 3f;

        /// <summary>
        /// How far ahead the next sector point is placed, and the radius around an encounter
        /// kept free of combat.
        /// </summary>
        public const float NEXT_SECTOR_POINT_DISTANCE = 1000f;
        public const float COMBAT_SAFE_ZONE_RADIUS = 500f;
    }
}
