namespace SYSALIN.Space
{
    /// <summary>
    /// A spacecraft's hull points: what it has now and at most.
    /// </summary>
    public partial class SpaceCraftHullInfo
    {
        private readonly SpaceCraft _craft;

        public SpaceCraftHullInfo(SpaceCraft craft)
        {
            _craft = craft;
        }

        public float CurrentHp => _craft != null ? _craft.HitPoints : 0f;

        public float MaxHp => _craft != null ? _craft.MaxHitPointsValue : 0f;
    }
}
