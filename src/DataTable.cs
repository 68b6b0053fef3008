/// <summary>
/// Self-referencing generic, so each table type T is bound to itself as its own table.
/// </summary>
public abstract partial class DataTable<T> : DataTable where T : DataTable <T> {
    /// <summary>
    /// The table in use (Current).
    /// </summary>
    public static T GetTable() => Current;
}
