using CG.SharedGliderUI;
using SYSALIN.Space;
using Gameplay.FX.Ship.Weapons;
using Gameplay.Simulation;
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
