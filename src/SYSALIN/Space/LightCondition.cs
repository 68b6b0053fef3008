namespace SYSALIN.Space
{
    /// <summary>
    /// The light aboard the ship: normal, on emergency lights, or dark.
    /// </summary>
    public enum LightCondition
    {
        Normal,
        Emergency,
        Dark
    }
}
