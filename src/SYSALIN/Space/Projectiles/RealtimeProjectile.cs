namespace SYSALIN.Space.Projectiles
{
    /// <summary>
    /// A projectile that homes on its target in real time, flying at its Speed.
    /// </summary>
    public class RealtimeProjectile : SyncedProjectile
    {
        /// <summary>
        /// Metres per second: the projectile's current Speed.
        /// </summary>
        public float speed => Speed != null ? Speed.Value : 0f;
    }
}
