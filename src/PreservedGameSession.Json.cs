using Newtonsoft.Json;

public partial class PreservedGameSession
{
    /// <summary>
    /// The session as it is stored, read back by PlayerPreservedSessionData.FromJson.
    /// </summary>
    public string ToJson()
    {
        return JsonConvert.SerializeObject(this);
    }
}
