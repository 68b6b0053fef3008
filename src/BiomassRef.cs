using ResourceAssets;
using UnityEngine;

/// <summary>
/// An item that gives biomass when picked up.
/// </summary>
public class BiomassItem : ScriptableObject
{
    public int BiomassValue;
}

/// <summary>
/// A reference to a biomass item by its id.
/// </summary>
public class BiomassRef : ResourceAssetRef
{
    public BiomassRef(GUIDUnion guid) : base(guid)
    {
    }

    /// <summary>
    /// The item; null when the id names no biomass item.
    /// </summary>
    public BiomassItem Item => GetAsset()?.Asset as BiomassItem;
}
