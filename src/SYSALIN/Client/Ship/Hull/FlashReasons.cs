namespace SYSALIN.Client.Ship.Hull
{
    /// <summary>
    /// The flash reasons the ship's lights take for what happens to the ship.
    /// </summary>
    public static class VoidJumpStateFlashReasons
    {
        public const FlashReason playerShipHit = FlashReason.Damage;
        public const FlashReason playerShipTracked = FlashReason.EnemiesInOrbit;
    }

    /// <summary>
    /// A damage flash: how much damage the hit did and how long (seconds) the lights flash for it.
    /// </summary>
    public class FlashReasonDMG
    {
        public readonly float damage;
        public readonly float flashLength;

        public FlashReasonDMG(float damage, float flashLength)
        {
            this.damage = damage;
            this.flashLength = flashLength;
        }
    }

    /// <summary>
    /// The flash of a flipped power breaker.
    /// </summary>
    public static class FlashReasonPowerBreaker
    {
        /// <summary>
        /// Seconds the lights flash after a breaker flips.
        /// </summary>
        public const float TOTAL_FLASH_LENGTH = 3f;
    }
}
