using UnityEngine;

/// <summary>
/// Non-generic base of every data table, so DataRef can keep tables of any type in one map and
/// preload them.
/// </summary>
public abstract class DataTable : ScriptableObject
{
    /// <summary>
    /// Folder under Resources that the tables are loaded from, one asset a table named after its type.
    /// </summary>
    public const string RESOURCES_FOLDER = "DataTables/";

    /// <summary>
    /// Starts loading the table's data; the table is complete once loaded, so this does nothing by default.
    /// </summary>
    public virtual void LoadAssetAsync()
    {
    }
}
