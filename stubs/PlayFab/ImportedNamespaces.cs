// Stand-in for the PlayFab SDK: the namespaces that src imports but calls nothing from; each holds one plain model so the import stands.
using System.Collections.Generic;
using Newtonsoft.Json;
using PlayFab.SharedModels;

namespace PlayFab.ProfilesModels
{
    /// <summary>
    /// The public part of an entity's profile.
    /// </summary>
    public class EntityProfileBody
    {
        public string DisplayName;
        public int VersionNumber;
    }
}

namespace PlayFab.ServerModels
{
    /// <summary>
    /// Grants catalog items to a player (a server call).
    /// </summary>
    public class GrantItemsToUserRequest : PlayFabRequestCommon
    {
        public string PlayFabId;
        public List<string> ItemIds;
        public string CatalogVersion;
    }
}

namespace PlayFab.CloudScriptModels
{
    public class ExecuteFunctionRequest : PlayFabRequestCommon
    {
        public string FunctionName;
        public object FunctionParameter;
        public bool? GeneratePlayStreamEvent;
    }
}

namespace PlayFab.MultiplayerModels
{
    public class GetMatchRequest : PlayFabRequestCommon
    {
        public string MatchId;
        public string QueueName;
    }
}

namespace PlayFab.EconomyModels
{
    /// <summary>
    /// A stack of one item in an inventory.
    /// </summary>
    public class InventoryItem
    {
        public string Id;
        public int? Amount;
        public string Type;
    }
}

namespace PlayFab.Party
{
    /// <summary>
    /// A player in a party network.
    /// </summary>
    public class PlayFabPlayer
    {
        public string EntityId;
        public bool IsLocal;
        public bool IsMuted;
    }
}

namespace PlayFab.Json
{
    /// <summary>
    /// The SDK's JSON entry point, handing on to Newtonsoft.Json.
    /// </summary>
    public static class PlayFabSimpleJson
    {
        public static string SerializeObject(object json)
        {
            return JsonConvert.SerializeObject(json);
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}

namespace PlayFab.Internal
{
    /// <summary>
    /// The SDK's HTTP layer; here only the switch that src sets.
    /// </summary>
    public static class PlayFabHttp
    {
        public static bool enableFocusTimeout;
    }
}
