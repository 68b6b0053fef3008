using System.Collections.Generic;

public partial class DataManager
{
    /// <summary>
    /// The data manager (Instance, as the hub reads it).
    /// </summary>
    public static DataManager instance => Instance;

    /// <summary>
    /// The player's saved data in use, by key.
    /// </summary>
    public readonly Dictionary<string, string> CurrentDataBuffer = new Dictionary<string, string>();
}
