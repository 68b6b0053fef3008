using ResourceAssets;

/// <summary>
/// UpgradableAsset read as one upgrade step: the asset and the asset it upgrades into, the first
/// and the second of its Assets.
/// </summary>
public partial struct UpgradableAsset
{
    public ResourceAssetRef asset => Assets != null && Assets.Length > 0 ? Assets[0] : null;

    public ResourceAssetRef upgradedAsset => Assets != null && Assets.Length > 1 ? Assets[1] : null;
}
