using System.Collections.Generic;
using SYSALIN.Profile;
using Opsive.Shared.Events;
using ResourceAssets;

/// <summary>
/// A collection of resource assets, keyed by GUID.
/// </summary>
public interface IResourceAssetCollection
{
    /// <summary>
    /// persistentOnly limits the result to persistent items.
    /// </summary>
    IReadOnlyList<GUIDUnion> GetItems(bool persistentOnly = false);
    void RemoveItem(GUIDUnion item);

    /// <summary>
    /// The asset of an item the collection holds; null when it does not hold it.
    /// </summary>
    IResourceAsset GetItem(GUIDUnion item)
    {
        foreach (GUIDUnion held in GetItems())
        {
            if (held.Equals(item))
            {
                return GUIDUnion.GetAssetFromGUID(item);
            }
        }
        return null;
    }

    /// <summary>
    /// Events raised when the collection changes.
    /// </summary>
    CollectionEvents Events { get; }
}
