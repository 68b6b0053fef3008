using ResourceAssets;

/// <summary>
/// A container of resource assets, looked up by id.
/// </summary>
public interface IResourceAssetContainer
{
    bool HasAssetWithGuid(GUIDUnion guid);
    IResourceAsset GetAsset(GUIDUnion guid);
    ResourceAssetContainerEntry GetAssetFromGuid(GUIDUnion guid);
}
