/// <summary>
/// Checks on asset names.
/// </summary>
public static class AssetNameExtensions
{
    /// <summary>
    /// True when the name names an asset that was made (it is not empty).
    /// </summary>
    public static bool IsCreatedAsset(this string assetName)
    {
        return !string.IsNullOrWhiteSpace(assetName);
    }
}
