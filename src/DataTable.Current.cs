using UnityEngine;

public abstract partial class DataTable<T>
{
    private static T s_current;

    /// <summary>
    /// The table that gameplay reads now: the one set, else the asset in Resources/DataTables
    /// named after T, else an empty table holding its defaults.
    /// </summary>
    public static T Current
    {
        get
        {
            if (s_current == null)
            {
                s_current = Resources.Load<T>(RESOURCES_FOLDER + typeof(T).Name);
            }
            if (s_current == null)
            {
                s_current = CreateInstance<T>();
            }
            return s_current;
        }
        set => s_current = value;
    }

    public static T Instance => Current;
}
