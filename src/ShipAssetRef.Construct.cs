using ResourceAssets;

/// <summary>
/// ShipAssetRef made from the asset it refers to.
/// </summary>
public partial class ShipAssetRef
{
    public ShipAssetRef()
    {
    }

    public ShipAssetRef(ResourceAssetRef assetRef)
    {
        AssetRef = assetRef;
    }
}
