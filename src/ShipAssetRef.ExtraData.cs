using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class ShipAssetRef
{
    [JsonIgnore]
    private JObject _extraData;

    /// <summary>
    /// Reads the extra data from its saved text; an empty object when nothing was saved.
    /// </summary>
    public JObject GetExtraData()
    {
        return string.IsNullOrEmpty(serializedExtraData) ? new JObject() : JObject.Parse(serializedExtraData);
    }
}
