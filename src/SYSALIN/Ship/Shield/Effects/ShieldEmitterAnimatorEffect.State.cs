namespace SYSALIN.Ship.Shield.Effects
{
    public partial class ShieldEmitterAnimatorEffect
    {
        /// <summary>
        /// Whether the emitter's shield is up: its module is on and has segments.
        /// </summary>
        public bool ShieldActive => parentModule != null && parentModule.IsOn && ShieldSegments.Count > 0;

        /// <summary>
        /// A segment collapsed or came back: the colour follows the new state.
        /// </summary>
        public void OnShieldSegmentStateChange(bool collapsed)
        {
            _targetColor = GetShieldStateColor();
        }
    }
}
