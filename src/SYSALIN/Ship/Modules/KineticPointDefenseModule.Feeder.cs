using SYSALIN.Ship.Modules.Weapons.KineticPointDefense;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public partial class KineticPointDefenseModule
    {
        /// <summary>
        /// The ammo a full feeder load holds: one burst's worth, as the module starts with.
        /// </summary>
        public float FireCount => AmmoUsedPerBurst;

        /// <summary>
        /// Moves the feeder on once its travel time is over: a feeder on its way reaches the
        /// barrel, where the burst's rounds are used up and strike the target; one lowering or
        /// raising settles lowered or raised. Settled states stay.
        /// </summary>
        public void UpdateTimer()
        {
            if (Time.time < _feederArrivalTime)
            {
                return;
            }

            switch (_feederState)
            {
                case KineticAmmoFeederState.GoingToBarrel:
                    FeederState = KineticAmmoFeederState.OnBarrel;
                    AmmoCount -= GetAmmoToBeConsumed();
                    BurstStrikeProjectile();
                    break;
                case KineticAmmoFeederState.Lowering:
                    FeederState = KineticAmmoFeederState.Lowered;
                    break;
                case KineticAmmoFeederState.Raising:
                    FeederState = KineticAmmoFeederState.Raised;
                    break;
            }
        }
    }
}
