namespace BufferedEvents.Impacts
{
    /// <summary>
    /// Sizes run from small to large in ascending value.
    /// </summary>
    public enum ImpactSize
    {
        Small,
        Medium,
        Large,
        Undefined
    }
}
