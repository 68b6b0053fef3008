using System.Collections.Generic;
using SYSALIN.Ship.Modules;

namespace UI
{
    /// <summary>
    /// The weapons display: which object each turret shows as locked.
    /// </summary>
    public static class WeaponsHUD
    {
        /// <summary>
        /// The objects the turrets are shown locked to.
        /// </summary>
        public class WeaponSubscription
        {
            public readonly Dictionary<TurretModule, UnityEngine.Object> lockedObjects = new Dictionary<TurretModule, UnityEngine.Object>();

            public void SetObject(TurretModule turret, UnityEngine.Object target)
            {
                if (turret != null)
                    lockedObjects[turret] = target;
            }

            public void ClearObject(TurretModule turret)
            {
                if (turret != null)
                    lockedObjects.Remove(turret);
            }
        }

        public static readonly WeaponSubscription Subscription = new WeaponSubscription();
    }
}
