using Gameplay.Damage;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// A missile a payload can release, with the damage payload it carries.
    /// </summary>
    public class WeaponMissileUnit : MonoBehaviour
    {
        [SerializeField] public DamagePayload DamagePayload = new DamagePayload();

        public DamagePayload GetDamagePayload()
        {
            return DamagePayload;
        }
    }
}
