namespace Gameplay.Space_Bounds
{
    /// <summary>
    /// The kinds of space whose look (reflections) the scene shows.
    /// </summary>
    public enum SpaceZones
    {
        /// <summary>
        /// The star clusters between systems: the look of the void's tunnel.
        /// </summary>
        InterstellarClusters
    }
}
