namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// How far the weapon has charged up for the shot the magazine feeds.
    /// </summary>
    public partial class BatteryMagazine
    {
        /// <summary>
        /// The charge the weapon's charge-up feeder holds now; 0 for a weapon without one.
        /// </summary>
        public float chargeup
        {
            get
            {
                var feeder = _weaponModule != null ? _weaponModule.GetComponentInChildren<WeaponFeederChargeUp>() : null;
                return feeder != null ? feeder.ChargeAmount : 0f;
            }
        }
    }
}
