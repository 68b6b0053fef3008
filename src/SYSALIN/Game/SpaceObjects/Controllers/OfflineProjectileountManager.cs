namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Hands out projectile ids on this client, one after the other.
    /// </summary>
    public class OfflineProjectileountManager
    {
        public static readonly OfflineProjectileountManager Instance = new OfflineProjectileountManager();

        public uint last;

        public uint Next()
        {
            return ++last;
        }
    }
}
