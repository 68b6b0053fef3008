namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// A change to an object's health: the hit points it is set to.
    /// </summary>
    public class HealthUpdateData
    {
        public readonly float HitPoints;

        public HealthUpdateData(float hitPoints)
        {
            HitPoints = hitPoints;
        }
    }
}
