namespace UI.ObjectMarker
{
    /// <summary>
    /// What a marker shows the state of: health and energy as 0 to 1 shares, and how much
    /// shield is left.
    /// </summary>
    public interface IMarkerTargetable
    {
        float Health { get; }
        float Energy { get; }
        float ShieldPercentage { get; }
    }
}
