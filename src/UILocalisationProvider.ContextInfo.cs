using Client.Player.Interactions;

/// <summary>
/// UILocalizationProvider's context entries made from table entries.
/// </summary>
public partial class UILocalizationProvider
{
    /// <summary>
    /// A context entry headed with the localized text of "Table/Key"; a text naming no table is
    /// looked up in this provider's table.
    /// </summary>
    public ContextInfo ProvideContextInfo(string tableKey)
    {
        string table = NamesUtility.GetTableFromString(tableKey);
        string key = NamesUtility.GetKeyFromValue(tableKey, table: false);
        string header = table != null ? GetLocalised(table, key) : GetLocalised(key);
        return ContextInfo.Create(string.IsNullOrEmpty(header) ? key : header, string.Empty);
    }
}
