using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// ShipSocketEntry's payload and its extra data, read from the saved text.
/// </summary>
public partial class ShipSocketEntry
{
    [JsonIgnore]
    private JObject _extraData;

    /// <summary>
    /// What sits in the socket; null when it is empty.
    /// </summary>
    [SerializeReference]
    public CarryablePayload Payload;

    /// <summary>
    /// Reads the extra data from its saved text; an empty object when nothing was saved.
    /// </summary>
    public JObject GetExtraData()
    {
        return string.IsNullOrEmpty(serializedExtraData) ? new JObject() : JObject.Parse(serializedExtraData);
    }
}
