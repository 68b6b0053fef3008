using Newtonsoft.Json.Linq;

/// <summary>
/// Holds extra data as a Json.NET JObject, with a flag that says whether to serialize it.
/// </summary>
public interface IStoresExtraData
{
    public bool SerializeExtraData { get; }
    public JObject ExtraJData { get; set; }
}
