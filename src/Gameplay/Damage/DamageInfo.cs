using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.Damage
{
    /// <summary>
    /// One hit as the host settled it: who dealt it, how much after vulnerabilities, of what type,
    /// and where and facing which way it struck.
    /// </summary>
    public partial class DamageInfo
    {
        public OrbitObject Attacker;
        public float Amount;
        public DamageType DamageType;
        public Vector3 Point;
        public Quaternion Rotation;

        public DamageInfo(OrbitObject attacker, float amount, DamageType damageType, Vector3 point, Quaternion rotation)
        {
            Attacker = attacker;
            Amount = amount;
            DamageType = damageType;
            Point = point;
            Rotation = rotation;
        }
    }
}
