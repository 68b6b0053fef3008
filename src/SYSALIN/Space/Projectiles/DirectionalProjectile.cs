namespace SYSALIN.Space.Projectiles
{
    /// <summary>
    /// A projectile that flies straight along the direction it was fired in, at its Speed.
    /// </summary>
    public class DirectionalProjectile : SyncedProjectile
    {
        /// <summary>
        /// Metres per second: the projectile's current Speed.
        /// </summary>
        public float speed => Speed != null ? Speed.Value : 0f;
    }
}
