namespace SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets
{
    /// <summary>
    /// What a turret is doing: sweeping between its idle points, or following its target.
    /// </summary>
    public enum TurretMode
    {
        Idle,
        Tracking
    }
}
