/// <summary>
/// Self-referencing generic, so each table type T is bound to itself as its own table.
/// </summary>
public abstract partial class DataTable<T> : DataTable where T : DataTable <T> {
    /// <summary>
    /// The table in use: the asset registered under the type's name, or an empty table.
    /// </summary>
    public static T reference;

    public static T GetTable() {
        if (reference == null)
            reference = Current;
        return reference;
    }
}
