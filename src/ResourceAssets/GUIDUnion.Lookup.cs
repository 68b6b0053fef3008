/// <summary>
/// The asset a guid names, looked up as the type the caller expects.
/// </summary>
public partial struct GUIDUnion
{
    /// <summary>
    /// The registered asset with this guid when it is a T; false and null otherwise.
    /// </summary>
    public bool Get<T>(out T asset) where T : class
    {
        asset = GetAssetFromGUID(this) as T;
        return asset != null;
    }
}
