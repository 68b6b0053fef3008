using System;
using System.Collections.Generic;

/// <summary>
/// The id of a data-driven row.
/// </summary>
public readonly struct DataGuid : IEquatable<DataGuid>
{
    public readonly string Value;

    public DataGuid(string value)
    {
        Value = value ?? string.Empty;
    }

    public bool Equals(DataGuid other) => string.Equals(Value, other.Value, StringComparison.OrdinalIgnoreCase);

    public override bool Equals(object obj) => obj is DataGuid other && Equals(other);

    public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Value ?? string.Empty);

    public override string ToString() => Value;
}

/// <summary>
/// A row of the subtitle and context-info table: the texts and icon of one message.
/// </summary>
[Serializable]
public class SUB_CID_Row
{
    public string Header;
    public string Body;
    public UnityEngine.Sprite Icon;
}

/// <summary>
/// Data rows by id: rows are stored and loaded back by their id and type.
/// </summary>
public class DataDrivenService
{
    private readonly Dictionary<DataGuid, object> _rows = new Dictionary<DataGuid, object>();

    public void Store(DataGuid guid, object row)
    {
        _rows[guid] = row;
    }

    /// <summary>
    /// The row stored under the id when it is a T; null otherwise.
    /// </summary>
    public T Load<T>(DataGuid guid) where T : class
    {
        return _rows.TryGetValue(guid, out object row) ? row as T : null;
    }
}

/// <summary>
/// The data-driven service among the located services.
/// </summary>
public partial class ServiceLocator
{
    /// <summary>
    /// The registered data-driven service; one is made and registered on first use.
    /// </summary>
    public static DataDrivenService DataDrivenService
    {
        get
        {
            var service = Instance.Get<DataDrivenService>();
            if (service == null)
            {
                service = new DataDrivenService();
                Instance.Register(service);
            }
            return service;
        }
    }
}
