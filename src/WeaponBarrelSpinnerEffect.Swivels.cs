using UnityEngine;

public partial class WeaponBarrelSpinnerEffect
{
    /// <summary>
    /// The barrel joints that spin.
    /// </summary>
    [SerializeField] public LocalRotateOverTime[] swivels;

    /// <summary>
    /// The weapon module of the barrel, as the spinner reads it.
    /// </summary>
    public BarrelModule _module => new BarrelModule(_barrel);

    /// <summary>
    /// The state of a barrel's module: charging up while its charge-up feeder charges.
    /// </summary>
    public class BarrelModule
    {
        public BarrelModule(Gameplay.CompositeWeapons.WeaponBarrelProjectile barrel)
        {
            var feeder = barrel != null ? barrel.ChargeUpFeeder : null;
            State = feeder != null && feeder.isCharging ? WeaponModuleState.ChargingUp : WeaponModuleState.Idle;
        }

        public WeaponModuleState State { get; }
    }
}
