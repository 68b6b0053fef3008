using ResourceAssets;

/// <summary>
/// A container of resource assets, looked up by id.
/// </summary>
public interface IResourceAssetContainer
{
    bool HasAssetWithGuid(GUIDUnion guid);
    IResourceAsset GetAsset(GUIDUnion guid);
    ResourceAssetContainerEntry GetAssetFromGuid(GUIDUnion guid);
    GUIDUnion GetGUIDAtIndex(int index);

    /// <summary>
    /// Lists again the entries that match the search text; a container whose entries are fixed
    /// lists them all whatever the text.
    /// </summary>
    void UpdateEntries(string searchFilter)
    {
    }

    /// <summary>
    /// The name the container is looked up by: its type's name.
    /// </summary>
    string ContainerName => GetType().Name;

    /// <summary>
    /// Whether the container's entries are resources counted out in amounts rather than single
    /// unlocks; none are unless the container says so.
    /// </summary>
    bool ContainsResources => false;

    /// <summary>
    /// Unlocks the asset in the local player's profile, under this container.
    /// </summary>
    void ProvideAssetToProfile(GUIDUnion guid)
    {
        SYSALIN.Profile.PlayerProfile.Unlocks.AddItem(this, guid);
    }
}
