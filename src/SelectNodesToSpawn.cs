using System.Collections.Generic;

/// <summary>
/// The seeded choices a composite wreck is built with: whether each connection spawns a child node
/// and which one, drawn in order from one sequence so peers with the same seed choose alike; and,
/// per wreck, what its nodes' parts are gathered into.
/// </summary>
public class SelectNodesToSpawn
{
    public readonly int Seed;
    public System.Random Random;
    public readonly Dictionary<CompositeSpacePlatform, SpawnedPlatformContents> Contents =
        new Dictionary<CompositeSpacePlatform, SpawnedPlatformContents>();

    public SelectNodesToSpawn(int seed)
    {
        Seed = seed;
        Random = new System.Random(seed);
    }

    public static SelectNodesToSpawn FromSeed(int seed) => new SelectNodesToSpawn(seed);

    /// <summary>Starts the seeded sequence over and forgets what was gathered.</summary>
    public void Reset()
    {
        Random = new System.Random(Seed);
        Contents.Clear();
    }

    /// <summary>
    /// The node prefab to spawn at the connection: its chance is rolled first, then a node of its
    /// collection is picked by weight. Null when nothing spawns there.
    /// </summary>
    public CompositeSpacePlatformNode SelectNode(CompositeSpacePlatformNodeConnection connection)
    {
        if (Random.NextDouble() >= connection.ChanceToSpawn)
            return null;
        var collection = connection.NodeCollectionRef?.Asset;
        if (collection == null || collection.Entries == null || collection.Entries.Count == 0)
            return null;
        var picked = collection.GetRandomNode(Random)?.Asset;
        return picked ? picked.GetComponent<CompositeSpacePlatformNode>() : null;
    }

    public SpawnedPlatformContents GetLoot(CompositeSpacePlatform platform) => GetContents(platform);

    public SpawnedPlatformContents GetHardwareAmount(CompositeSpacePlatform platform) => GetContents(platform);

    public SpawnedPlatformContents GetPowerBayHardware(CompositeSpacePlatform platform) => GetContents(platform);

    public SpawnedPlatformContents GetContextInfo(CompositeSpacePlatform platform) => GetContents(platform);

    public SpawnedPlatformContents GetPings(CompositeSpacePlatform platform) => GetContents(platform);

    public SpawnedPlatformContents GetGlitches(CompositeSpacePlatform platform) => GetContents(platform);

    /// <summary>The wreck's gathered parts, made on first use; null for a missing or destroyed wreck.</summary>
    public SpawnedPlatformContents GetContents(CompositeSpacePlatform platform)
    {
        if (!platform)
            return null;
        if (!Contents.TryGetValue(platform, out var contents))
            Contents[platform] = contents = new SpawnedPlatformContents(platform);
        return contents;
    }
}
