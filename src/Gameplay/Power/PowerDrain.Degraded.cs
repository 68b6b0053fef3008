namespace Gameplay.Power
{
    public partial class PowerDrain
    {
        /// <summary>
        /// On, but its power system can no longer give all the power it wants.
        /// </summary>
        public bool degraded => IsOn.Get() && Propagator != null && !Propagator.HasEnoughPower(PowerWanted.Value);
    }
}
