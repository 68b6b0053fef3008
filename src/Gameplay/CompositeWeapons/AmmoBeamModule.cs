using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// The ammunition module of a beam barrel: it tells when the beam reached its longest charge.
    /// </summary>
    public class AmmoBeamModule : WeaponBarrelProjectile.AmmoModule
    {
        public UnityEvent MaximumChargeUpEvent = new UnityEvent();
    }
}
