namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A turret the crew fires.
    /// </summary>
    public class TurretModule : CellModule
    {
        public override ShipModuleType ShipModuleType => ShipModuleType.Turret;
    }
}
