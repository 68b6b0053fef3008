/// <summary>
/// The asset a guid names, looked up as the type the caller expects.
/// </summary>
public partial struct GUIDUnion
{
    /// <summary>
    /// The registered entry with this guid, or the asset it lists, when it is a T; false and
    /// null otherwise.
    /// </summary>
    public bool Get<T>(out T asset) where T : class
    {
        var found = GetAssetFromGUID(this);
        asset = found as T ?? found?.Asset as T;
        return asset != null;
    }
}
