namespace UI.ObjectMarker
{
    /// <summary>
    /// The kind of item a marker stands for.
    /// </summary>
    public enum EItemType
    {
        Other,
    }
}
