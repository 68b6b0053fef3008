using System;
using SYSALIN.Space;

namespace Gameplay.Defects
{
    /// <summary>
    /// DefectDamageController told of who hurts what it watches: each report of damage and its
    /// attacker is passed on to OnAttackerUpdated.
    /// </summary>
    public abstract partial class DefectDamageController
    {
        /// <summary>
        /// Raised with the damage and the attacker each time a watched object is hurt.
        /// </summary>
        public event Action<float, OrbitObject> OnAttackerUpdated;

        public void ReportAttacker(float damage, OrbitObject attacker)
        {
            if (attacker != null)
            {
                OnAttackerUpdated?.Invoke(damage, attacker);
            }
        }
    }
}
