public partial struct GUIDUnion
{
    /// <summary>
    /// The name of the asset with this id, else the id itself.
    /// </summary>
    public string DebugName
    {
        get
        {
            var asset = GetAssetFromGUID(this)?.Asset;
            return asset != null ? asset.name : ToString();
        }
    }
}
