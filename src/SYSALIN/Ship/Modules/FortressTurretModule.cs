namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A fortress turret.
    /// </summary>
    public class FortressTurretModule : TurretModule
    {
        public override ShipModuleType ShipModuleType => ShipModuleType.Turret_Fortress;
    }
}
