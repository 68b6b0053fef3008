using SYSALIN.Ship.Modules;
using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// On an orbit object whose target lock a ship's helm can empower: the helm it follows and
    /// whether the lock is empowered now.
    /// </summary>
    public class TargetLockEmpoweringAddition : MonoBehaviour
    {
        public Helm EmpoweringHelm;
        public bool IsEmpowered;

        /// <summary>
        /// The lock is empowered while a helm that is switched on looks at it.
        /// </summary>
        public void UpdateEmpoweringStateOn(Helm helm)
        {
            EmpoweringHelm = helm;
            IsEmpowered = helm != null && helm.isActiveAndEnabled;
        }
    }
}
