namespace Gameplay.Atmosphere
{
    /// <summary>
    /// The pressure a point reads, and the satellite points that stand outside any room with an
    /// amount of gas of their own.
    /// </summary>
    public partial class AtmospherePoint
    {
        /// <summary>
        /// True for a point placed outside the rooms, which keeps its own amount of gas.
        /// </summary>
        public bool IsSatellite;

        public float _moles;

        /// <summary>
        /// The pressure of the point's room; for a point in no room, its own amount of gas.
        /// </summary>
        public float Pressure =>
            roomPoint != null && _cachedAtmosphere != null && TryGetAtmosphereValues(out var values) ? values.Pressure : _moles;

        /// <summary>
        /// Sets the amount of gas the point holds outside the rooms.
        /// </summary>
        public void SetMoles(float moles)
        {
            _moles = moles;
        }
    }
}
