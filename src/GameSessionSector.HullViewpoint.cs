public partial class GameSessionSector
{
    /// <summary>
    /// The pooled hull view the sector shows; its value is null while it shows none.
    /// </summary>
    public readonly EventVariable<PooledHullViewpoint> pooledHullViewpoint = new EventVariable<PooledHullViewpoint>();
}
