using UnityEngine;
using ResourceAssets;

using Gameplay.Carryables;
using SYSALIN.Ship.Abilities;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Adds the projectile reference to a resource container.
    /// </summary>
    public class AmmoContainer : ResourceContainer
    {
        public CloneStarObjectRef projectileRef;
        public CloneStarObjectRef ProjectileRef => projectileRef;
    }
}
