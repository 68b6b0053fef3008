using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Sits on a collider that weapons hit and names what the hit reaches: the part that takes
    /// the damage, the hull and the unit.
    /// </summary>
    public class WeaponHitInfoMono : MonoBehaviour
    {
        [SerializeField]
        public MonoBehaviour damagable;
        [SerializeField]
        public MonoBehaviour hull;
        [SerializeField]
        public OrbitObject orbitObject;

        public IDamageable Damagable => damagable as IDamageable;

        public IDamageReceiver Hull => hull as IDamageReceiver;

        public OrbitObject OrbitObject => orbitObject != null ? orbitObject : GetComponentInParent<OrbitObject>();
    }
}
