using System.Collections.Generic;

/// <summary>
/// A named season-token entry sent to the server: the account it belongs to and the asset it
/// holds. There is no server on this machine, so dispatched entries are kept here by name.
/// </summary>
public class SeasonTokenSync
{
    private static readonly Dictionary<string, SeasonTokenSync> dispatched = new Dictionary<string, SeasonTokenSync>();

    public string Name;
    public string Uuid;
    public GUIDUnion Obj;

    /// <summary>
    /// True once an entry of that name has been dispatched.
    /// </summary>
    public static bool ObjectExists(string name)
    {
        return name != null && dispatched.ContainsKey(name);
    }

    /// <summary>
    /// Names this entry and hands it back as the payload to dispatch.
    /// </summary>
    public object GeneratePayload(string name)
    {
        Name = name;
        return this;
    }

    public void DispatchOperationToServer(string uuid, GUIDUnion obj)
    {
        Uuid = uuid;
        Obj = obj;
        dispatched[Name] = this;
    }
}
