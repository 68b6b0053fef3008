using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Provides only a fire event and a spawn point for projectiles.
    /// </summary>
    public class LegacyWeaponBarrel
        : SYSALIN.AbstractCloneStarObject
    {
        public UnityEvent OnFire;

        public Transform ProjectileSpawnTransform;
    }
}
