using System.Collections.Generic;

/// <summary>
/// The tags a spawned id carries: the asset type, the class name and the rarity it was made
/// with. They are kept by id, so every copy of the id reads the same tags.
/// </summary>
public partial struct GUIDUnion
{
    private static readonly Dictionary<long, SpawnTags> s_tags = new Dictionary<long, SpawnTags>();

    public string AssetType
    {
        get => Tags.AssetType;
        set => Tags.AssetType = value;
    }

    public string ClassName
    {
        get => Tags.ClassName;
        set => Tags.ClassName = value;
    }

    public AssetRarity Rarity
    {
        get => Tags.Rarity;
        set => Tags.Rarity = value;
    }

    private SpawnTags Tags
    {
        get
        {
            if (!s_tags.TryGetValue(Int1Union, out var tags))
            {
                tags = new SpawnTags();
                s_tags[Int1Union] = tags;
            }
            return tags;
        }
    }

    private class SpawnTags
    {
        public string AssetType;
        public string ClassName;
        public AssetRarity Rarity;
    }
}
