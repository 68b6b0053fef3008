/*
 * An immutable pair of floats, set once in the constructor: shipSpeedContribution and
 * overrideSpeed for a projectile.
 */
namespace SYSALIN.Ship.Modules.Weapons
{
    public struct ProjectileData
    {
        public readonly float shipSpeedContribution;
        public readonly float overrideSpeed;

        public ProjectileData(float shipSpeedContribution, float overrideSpeed)
        {
            this.shipSpeedContribution = shipSpeedContribution;
            this.overrideSpeed = overrideSpeed;
        }
    }
}
