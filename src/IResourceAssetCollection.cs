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
    /// Events raised when the collection changes.
    /// </summary>
    CollectionEvents Events { get; }
}
