using System.Linq;

namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        public GUIDUnion _guid => GetGuid();

        /// <summary>
        /// Takes the damage, credited to the live object of the given guid when there is one.
        /// </summary>
        public void ApplyDamage(float amount, DamageClass damageClass, GUIDUnion sourceGuid)
        {
            OrbitObject attacker = FindObjectsOfType<OrbitObject>().FirstOrDefault(o => o != this && o.GetGuid() == sourceGuid);
            ApplyRawDamage(amount, attacker);
        }
    }
}
