namespace SYSALIN.Space
{
    /// <summary>
    /// Health questions asked of anything that takes damage.
    /// </summary>
    public static class DamageReceiverExtensions
    {
        /// <summary>
        /// The receiver's hit points, or 0 when it has none.
        /// </summary>
        public static float GetHealth(this IDamageReceiver receiver)
        {
            var damageable = receiver?.DamageableElement;
            return damageable != null ? damageable.HitPoints : 0f;
        }

        /// <summary>
        /// The hit points of the receiver's shield, or 0 without one.
        /// </summary>
        public static float GetShields(this IDamageReceiver receiver)
        {
            var orbitObject = receiver as OrbitObject;
            if (orbitObject == null || orbitObject.Shield == null) return 0f;
            return orbitObject.Shield.HitPoints;
        }
    }
}
