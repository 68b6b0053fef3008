// Stand-in for the PlayFab SDK (PlayFab.ClientModels): the client API's request and result models that src uses.
using System;
using System.Collections.Generic;
using PlayFab.SharedModels;

namespace PlayFab.ClientModels
{
    /// <summary>
    /// An entity: its id and its type ("title_player_account", ...).
    /// </summary>
    [Serializable]
    public class EntityKey
    {
        public string Id;
        public string Type;
    }

    /// <summary>
    /// Signs in with a title-chosen id; CreateAccount makes the account on first use.
    /// </summary>
    public class LoginWithCustomIDRequest : PlayFabRequestCommon
    {
        public string CustomId;
        public bool? CreateAccount;
        public string TitleId;
    }

    /// <summary>
    /// The entity and its token that a login hands out.
    /// </summary>
    public class EntityTokenResponse
    {
        public EntityKey Entity;
        public string EntityToken;
        public DateTime? TokenExpiration;
    }

    public class LoginResult : PlayFabResultCommon
    {
        public string PlayFabId;
        public string SessionTicket;
        public bool NewlyCreated;
        public DateTime? LastLoginTime;
        public EntityTokenResponse EntityToken;
    }

    public class GetPhotonAuthenticationTokenRequest : PlayFabRequestCommon
    {
        public string PhotonApplicationId;
    }

    public class GetPhotonAuthenticationTokenResult : PlayFabResultCommon
    {
        public string PhotonCustomAuthenticationToken;
    }

    /// <summary>
    /// Which profile fields a profile request hands back.
    /// </summary>
    public class PlayerProfileViewConstraints
    {
        public bool ShowDisplayName;
        public bool ShowAvatarUrl;
        public bool ShowCreated;
        public bool ShowLastLogin;
    }

    public class PlayerProfileModel
    {
        public string PlayerId;
        public string DisplayName;
        public string AvatarUrl;
        public DateTime? Created;
        public DateTime? LastLogin;
    }

    public class GetPlayerProfileRequest : PlayFabRequestCommon
    {
        public string PlayFabId;
        public PlayerProfileViewConstraints ProfileConstraints;
    }

    public class GetPlayerProfileResult : PlayFabResultCommon
    {
        public PlayerProfileModel PlayerProfile;
    }

    public class UserTitleInfo
    {
        public string DisplayName;
        public DateTime Created;
        public DateTime? LastLogin;
    }

    public class UserAccountInfo
    {
        public string PlayFabId;
        public DateTime Created;
        public UserTitleInfo TitleInfo;
    }

    public class GetUserAccountInfoRequest : PlayFabRequestCommon
    {
        public string PlayFabId;
    }

    public class GetUserAccountInfoResult : PlayFabResultCommon
    {
        public UserAccountInfo UserInfo;
    }

    public class SendCustomTelemetryEventsRequest : PlayFabRequestCommon
    {
        public bool EnableDebugLogging;
        public int FlushEventsDelayMS;
    }

    public class SendCustomTelemetryEventsResult : PlayFabResultCommon
    {
    }

    public class WriteTelemetryEventRequest : PlayFabRequestCommon
    {
        public string EventName;
        public Dictionary<string, object> Body;
        public DateTime? Timestamp;
    }

    public class WriteTelemetryEventResult : PlayFabResultCommon
    {
        public string EventId;
    }

    public class ExecuteCloudScriptRequest : PlayFabRequestCommon
    {
        public string FunctionName;
        public object FunctionParameter;
        public bool? GeneratePlayStreamEvent;
    }

    /// <summary>
    /// One log line that a cloud script wrote.
    /// </summary>
    public class LogStatement
    {
        public string Level;
        public string Message;
        public object Data;
    }

    /// <summary>
    /// Why a cloud script did not run or failed.
    /// </summary>
    public class ScriptExecutionError
    {
        public string Error;
        public string Message;
        public string StackTrace;
    }

    public class ExecuteCloudScriptResult : PlayFabResultCommon
    {
        public string FunctionName;
        public object FunctionResult;
        public List<LogStatement> Logs = new List<LogStatement>();
        public ScriptExecutionError Error;
    }

    public enum UserDataPermission
    {
        Private,
        Public
    }

    /// <summary>
    /// One stored user data value and who may read it.
    /// </summary>
    public class UserDataRecord
    {
        public string Value;
        public DateTime LastUpdated;
        public UserDataPermission? Permission;
    }

    /// <summary>
    /// Reads user data: the given keys (all when none are given) of the signed-in player, or the
    /// public ones of another player.
    /// </summary>
    public class GetUserDataRequest : PlayFabRequestCommon
    {
        public List<string> Keys;
        public string PlayFabId;
        public uint? IfChangedFromDataVersion;
    }

    public class GetUserDataResult : PlayFabResultCommon
    {
        public Dictionary<string, UserDataRecord> Data;
        public uint DataVersion;
    }

    /// <summary>
    /// Writes the signed-in player's data: each key set to its value (a null value removes it),
    /// then the keys to remove.
    /// </summary>
    public class UpdateUserDataRequest : PlayFabRequestCommon
    {
        public Dictionary<string, string> Data;
        public List<string> KeysToRemove;
        public UserDataPermission? Permission;
    }

    public class UpdateUserDataResult : PlayFabResultCommon
    {
        public uint DataVersion;
    }

    /// <summary>
    /// A player's report of an issue; src only names the type.
    /// </summary>
    public class ReportSubmitIssueRequest : PlayFabRequestCommon
    {
        public string Subject;
        public string Body;
    }
}
