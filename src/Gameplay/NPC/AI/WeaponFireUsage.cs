using Unity.Mathematics;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// One request to fire a weapon: the target, and the shooter's velocity at the time, which
    /// the shots inherit.
    /// </summary>
    public class WeaponFireUsage
    {
        public readonly TargetData Target;
        public readonly float3 ShooterVelocity;

        public WeaponFireUsage(TargetData target, float3 shooterVelocity)
        {
            Target = target;
            ShooterVelocity = shooterVelocity;
        }
    }
}
