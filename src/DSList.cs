using System.Collections.Generic;

/// <summary>
/// A list kept in the data store: its entries are assets or their GUIDs.
/// </summary>
public class DSList
{
    public List<object> Items = new List<object>();

    /// <summary>
    /// The entries that are (or whose GUID finds) assets of that kind, in order.
    /// </summary>
    public List<T> ConvertAll<T>() where T : class
    {
        var result = new List<T>();
        foreach (var item in Items)
        {
            if (item is T asset)
                result.Add(asset);
            else if (item is GUIDUnion guid && guid.Get(out T found))
                result.Add(found);
        }
        return result;
    }
}
