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

        /// <summary>
        /// No entry for the defense type, as opposed to a weak hit.
        /// </summary>
        Undefined,

        /// <summary>
        /// Beyond large: the biggest hits.
        /// </summary>
        XL
    }
}
