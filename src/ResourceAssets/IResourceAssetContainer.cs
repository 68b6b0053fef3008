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
}
