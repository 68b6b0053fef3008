/// <summary>
/// The wreck's seeded spawn selection.
/// </summary>
public partial class CompositeSpacePlatform
{
    /// <summary>Replaced from the seed on each generation.</summary>
    public SelectNodesToSpawn SelectNodesToSpawnWith = SelectNodesToSpawn.FromSeed(0);
}
