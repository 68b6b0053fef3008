namespace ResourceAssets
{
    /// <summary>
    /// Selects the form an id takes in the platform's DLC ownership records.
    /// </summary>
    public struct DLCTag
    {
    }
}
