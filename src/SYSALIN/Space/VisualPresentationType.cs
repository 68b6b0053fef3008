namespace SYSALIN.Space
{
    /// <summary>
    /// How an orbit object's surface looks, which picks the plating effect a hit on it spawns:
    /// gaseous (weak plating), barren (medium) or metallic (strong). None spawns no plating effect.
    /// </summary>
    public enum VisualPresentationType
    {
        None,
        Gaseous,
        Barren,
        Metallic
    }
}
