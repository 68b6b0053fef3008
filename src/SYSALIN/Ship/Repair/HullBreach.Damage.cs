namespace SYSALIN.Ship.Repair
{
    /// <summary>
    /// The breach as the hull damage controller counts it: open or not, small or large.
    /// </summary>
    public partial class HullBreach
    {
        /// <summary>
        /// True while the breach is open, minor or major; a repaired breach takes no more damage.
        /// </summary>
        public bool CanTakeDamage => _state != null && _state != BreachState.NoBreach;

        /// <summary>
        /// True while the breach is a minor one.
        /// </summary>
        public bool IsSmallBreach => _state == BreachState.MinorBreachActive;

        /// <summary>
        /// Closes the breach, as when the hull is restored.
        /// </summary>
        public void Reset()
        {
            SetCondition(BreachCondition.Intact);
        }
    }
}
