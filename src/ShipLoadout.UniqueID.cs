using Newtonsoft.Json;

public partial class ShipLoadout
{
    [JsonProperty]
    private string _uniqueId;

    /// <summary>
    /// This loadout's id, made the first time it is asked for and saved with the loadout.
    /// </summary>
    [JsonIgnore]
    public UniqueID UniqueID
    {
        get
        {
            if (string.IsNullOrEmpty(_uniqueId))
            {
                _uniqueId = UniqueID.New().Value;
            }
            return new UniqueID(_uniqueId);
        }
    }
}
