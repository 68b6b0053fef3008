using System.Collections.Generic;

namespace SYSALIN.Core
{
    /// <summary>
    /// The pooled client projectiles of each player, taken by shot index.
    /// </summary>
    public class ClientProjectileManager
    {
        public static ClientProjectileManager Instance { get; } = new ClientProjectileManager();

        private readonly Dictionary<int, List<ClientProjectile>> pools = new Dictionary<int, List<ClientProjectile>>();

        /// <summary>
        /// Adds a projectile to the player's pool, once.
        /// </summary>
        public void AddToPool(int actorNumber, ClientProjectile projectile)
        {
            if (projectile == null)
            {
                return;
            }

            if (!pools.TryGetValue(actorNumber, out List<ClientProjectile> pool))
            {
                pools[actorNumber] = pool = new List<ClientProjectile>();
            }

            if (!pool.Contains(projectile))
            {
                pool.Add(projectile);
            }
        }

        /// <summary>
        /// The player's projectile for the shot: the shots go round the pool; null when the
        /// player has none.
        /// </summary>
        public ClientProjectile GetPlayerProjectile(int actorNumber, int shotIdx)
        {
            if (!pools.TryGetValue(actorNumber, out List<ClientProjectile> pool))
            {
                return null;
            }

            pool.RemoveAll(projectile => projectile == null);
            if (pool.Count == 0 || shotIdx < 0)
            {
                return null;
            }

            return pool[shotIdx % pool.Count];
        }
    }
}
