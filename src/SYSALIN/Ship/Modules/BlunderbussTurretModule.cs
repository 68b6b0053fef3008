namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A blunderbuss turret.
    /// </summary>
    public class BlunderbussTurretModule : TurretModule
    {
        public override ShipModuleType ShipModuleType => ShipModuleType.Turret_Blunderbuss;
    }
}
