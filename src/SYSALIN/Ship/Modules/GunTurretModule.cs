namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A gun turret.
    /// </summary>
    public class GunTurretModule : TurretModule
    {
        public override ShipModuleType ShipModuleType => ShipModuleType.Turret_Gun;
    }
}
