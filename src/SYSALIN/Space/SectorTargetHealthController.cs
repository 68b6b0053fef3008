namespace SYSALIN.Space
{
    /// <summary>
    /// Tells how a sector's target object stands, from its hit points.
    /// </summary>
    public class SectorTargetHealthController
    {
        public readonly OrbitObject Target;

        public SectorTargetHealthController(OrbitObject target)
        {
            Target = target;
        }

        /// <summary>
        /// Destroyed once the object is, Damaged while it has lost hit points, else Healthy.
        /// </summary>
        public TargetHealthState State
        {
            get
            {
                if (Target == null || Target.IsDestroyed)
                {
                    return TargetHealthState.Destroyed;
                }
                return Target.HitPoints < Target.MaxHitPointsValue ? TargetHealthState.Damaged : TargetHealthState.Healthy;
            }
        }
    }
}
