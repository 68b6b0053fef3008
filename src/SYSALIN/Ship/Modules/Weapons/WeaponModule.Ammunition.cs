using SYSALIN.Objects;
using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons
{
    public partial class WeaponModule
    {
        /// <summary>
        /// How long, in seconds, the module can run on the power cell last put in its socket.
        /// </summary>
        public float ActiveDuration;

        /// <summary>
        /// A power cell put in the socket lets the module run one second for each unit it holds;
        /// in the other ammunition modes a payload changes nothing here.
        /// </summary>
        public void SetModuleActiveDurationUsingPowerCell(CarryableObject payload)
        {
            if (ammunitionMode != ProjectileAmmunitionMode.PowerCell || payload == null)
            {
                return;
            }

            ActiveDuration = payload.Amount;
        }

        /// <summary>
        /// The first component of the type on one of this module's own children; null when none.
        /// </summary>
        public T GetComponentInDirectChildren<T>() where T : Component
        {
            T[] found = transform.GetComponentsInDirectChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }
    }
}
