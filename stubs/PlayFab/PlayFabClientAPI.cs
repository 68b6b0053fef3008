// Stand-in for the PlayFab SDK (PlayFab): the client API calls that src makes, answered by the local account.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using PlayFab.SharedModels;

namespace PlayFab
{
    /// <summary>
    /// The client API. Each call checks its own input and the sign-in, changes the local account,
    /// and queues its callback for the next engine frame, as the real SDK answers later.
    /// </summary>
    public static partial class PlayFabClientAPI
    {
        public static bool IsClientLoggedIn()
        {
            return PlayFabLocalAccount.Current != null;
        }

        public static void ForgetAllCredentials()
        {
            PlayFabLocalAccount.SignOut();
        }

        /// <summary>
        /// extraHeaders is ignored here and in every other call of this stub, whereas the real SDK
        /// adds them to the HTTP request. This stub also never checks that a TitleId is set. It
        /// never fills InfoResultPayload either, whatever InfoRequestParameters asks for.
        /// </summary>
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            const string endpoint = "/Client/LoginWithCustomID";
            if (string.IsNullOrEmpty(request?.CustomId))
            {
                PlayFabCall.Fail(endpoint, PlayFabErrorCode.InvalidParams, "CustomId is required.", errorCallback, customData);
                return;
            }
            var account = PlayFabLocalAccount.SignIn(request.CustomId, request.CreateAccount == true, out bool newlyCreated);
            if (account == null)
            {
                PlayFabCall.Fail(endpoint, PlayFabErrorCode.AccountNotFound, "User not found", errorCallback, customData);
                return;
            }
            PlayFabCall.Succeed(new LoginResult
            {
                PlayFabId = account.PlayFabId,
                SessionTicket = account.SessionTicket,
                NewlyCreated = newlyCreated,
                LastLoginTime = account.LastLogin,
                EntityToken = new EntityTokenResponse
                {
                    Entity = new EntityKey { Id = account.EntityId, Type = PlayFabLocalAccount.TitlePlayerEntityType },
                    EntityToken = account.SessionTicket
                }
            }, request, resultCallback, customData);
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            const string endpoint = "/Client/GetUserData";
            if (!PlayFabCall.FindPlayer(endpoint, request?.PlayFabId, errorCallback, customData, out var account))
            {
                return;
            }
            bool publicOnly = account != PlayFabLocalAccount.Current;
            var data = PlayFabLocalAccount.ReadUserData(account, request?.Keys, publicOnly, out uint dataVersion);
            PlayFabCall.Succeed(new GetUserDataResult
            {
                Data = request?.IfChangedFromDataVersion != null && request.IfChangedFromDataVersion >= dataVersion ? new Dictionary<string, UserDataRecord>() : data,
                DataVersion = dataVersion
            }, request, resultCallback, customData);
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            const string endpoint = "/Client/UpdateUserData";
            if (!PlayFabCall.CheckLoggedIn(endpoint, errorCallback, customData))
            {
                return;
            }
            if (request == null || ((request.Data == null || request.Data.Count == 0) && (request.KeysToRemove == null || request.KeysToRemove.Count == 0)))
            {
                PlayFabCall.Fail(endpoint, PlayFabErrorCode.InvalidParams, "Data or KeysToRemove is required.", errorCallback, customData);
                return;
            }
            var keys = (request.Data?.Keys ?? Enumerable.Empty<string>()).Concat(request.KeysToRemove ?? Enumerable.Empty<string>());
            if (keys.Any(string.IsNullOrEmpty))
            {
                PlayFabCall.Fail(endpoint, PlayFabErrorCode.InvalidParams, "A data key may not be empty.", errorCallback, customData);
                return;
            }
            PlayFabCall.Succeed(new UpdateUserDataResult
            {
                DataVersion = PlayFabLocalAccount.WriteUserData(PlayFabLocalAccount.Current, request.Data, request.KeysToRemove, request.Permission ?? UserDataPermission.Private)
            }, request, resultCallback, customData);
        }

        /// <summary>
        /// The local account's session ticket stands as the token; the offline Photon stand-in checks none.
        /// </summary>
        public static void GetPhotonAuthenticationToken(GetPhotonAuthenticationTokenRequest request, Action<GetPhotonAuthenticationTokenResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            const string endpoint = "/Client/GetPhotonAuthenticationToken";
            if (!PlayFabCall.CheckLoggedIn(endpoint, errorCallback, customData))
            {
                return;
            }
            if (string.IsNullOrEmpty(request?.PhotonApplicationId))
            {
                PlayFabCall.Fail(endpoint, PlayFabErrorCode.InvalidParams, "PhotonApplicationId is required.", errorCallback, customData);
                return;
            }
            PlayFabCall.Succeed(new GetPhotonAuthenticationTokenResult
            {
                PhotonCustomAuthenticationToken = PlayFabLocalAccount.Current.SessionTicket
            }, request, resultCallback, customData);
        }

        public static void GetPlayerProfile(GetPlayerProfileRequest request, Action<GetPlayerProfileResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            const string endpoint = "/Client/GetPlayerProfile";
            if (!PlayFabCall.FindPlayer(endpoint, request?.PlayFabId, errorCallback, customData, out var account))
            {
                return;
            }
            var constraints = request?.ProfileConstraints ?? new PlayerProfileViewConstraints();
            PlayFabCall.Succeed(new GetPlayerProfileResult
            {
                PlayerProfile = new PlayerProfileModel
                {
                    PlayerId = account.PlayFabId,
                    DisplayName = constraints.ShowDisplayName ? account.DisplayName : null,
                    AvatarUrl = constraints.ShowAvatarUrl ? account.AvatarUrl : null,
                    Created = constraints.ShowCreated ? account.Created : (DateTime?)null,
                    LastLogin = constraints.ShowLastLogin ? account.LastLogin : null
                }
            }, request, resultCallback, customData);
        }

        /// <summary>
        /// Only PlayFabId is read to pick the player. The real call can also find a player by
        /// Email, Username or TitleDisplayName, and this stub ignores those fields.
        /// </summary>
        public static void GetUserAccountInfo(GetUserAccountInfoRequest request, Action<GetUserAccountInfoResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            const string endpoint = "/Client/GetAccountInfo";
            if (!PlayFabCall.FindPlayer(endpoint, request?.PlayFabId, errorCallback, customData, out var account))
            {
                return;
            }
            PlayFabCall.Succeed(new GetUserAccountInfoResult
            {
                UserInfo = new UserAccountInfo
                {
                    PlayFabId = account.PlayFabId,
                    Created = account.Created,
                    TitleInfo = new UserTitleInfo
                    {
                        DisplayName = account.DisplayName,
                        Created = account.Created,
                        LastLogin = account.LastLogin
                    }
                }
            }, request, resultCallback, customData);
        }

        /// <summary>
        /// Takes the telemetry settings; events are kept on the local account as they are written.
        /// </summary>
        public static void SendCustomTelemetryEvents(SendCustomTelemetryEventsRequest request, Action<SendCustomTelemetryEventsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (request == null)
            {
                PlayFabCall.Fail("/Client/SendCustomTelemetryEvents", PlayFabErrorCode.InvalidParams, "A request is required.", errorCallback, customData);
                return;
            }
            PlayFabCall.Succeed(new SendCustomTelemetryEventsResult(), request, resultCallback, customData);
        }

        public static void WriteTelemetryEvent(WriteTelemetryEventRequest request, Action<WriteTelemetryEventResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            const string endpoint = "/Client/WriteTelemetryEvent";
            if (!PlayFabCall.CheckLoggedIn(endpoint, errorCallback, customData))
            {
                return;
            }
            if (string.IsNullOrEmpty(request?.EventName))
            {
                PlayFabCall.Fail(endpoint, PlayFabErrorCode.InvalidParams, "EventName is required.", errorCallback, customData);
                return;
            }
            PlayFabLocalAccount.AddTelemetryEvent(request);
            PlayFabCall.Succeed(new WriteTelemetryEventResult
            {
                EventId = Guid.NewGuid().ToString("N")
            }, request, resultCallback, customData);
        }

        /// <summary>
        /// No cloud script runs on this machine: the call succeeds with the script's own error, as
        /// for a title whose revision lacks the function.
        /// </summary>
        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            const string endpoint = "/Client/ExecuteCloudScript";
            if (!PlayFabCall.CheckLoggedIn(endpoint, errorCallback, customData))
            {
                return;
            }
            if (string.IsNullOrEmpty(request?.FunctionName))
            {
                PlayFabCall.Fail(endpoint, PlayFabErrorCode.InvalidParams, "FunctionName is required.", errorCallback, customData);
                return;
            }
            PlayFabCall.Succeed(new ExecuteCloudScriptResult
            {
                FunctionName = request.FunctionName,
                Error = new ScriptExecutionError
                {
                    Error = "CloudScriptNotFound",
                    Message = "No function named " + request.FunctionName + " was found to execute"
                }
            }, request, resultCallback, customData);
        }
    }

    /// <summary>
    /// The checks and answers every API call shares.
    /// </summary>
    internal static class PlayFabCall
    {
        internal static void Succeed<TResult>(TResult result, PlayFabRequestCommon request, Action<TResult> resultCallback, object customData)
            where TResult : PlayFabResultCommon
        {
            result.Request = request;
            result.CustomData = customData;
            if (resultCallback != null)
            {
                PlayFabCallbackRunner.Post(() => resultCallback(result));
            }
        }

        internal static void Fail(string endpoint, PlayFabErrorCode code, string message, Action<PlayFabError> errorCallback, object customData)
        {
            int httpCode = code == PlayFabErrorCode.NotAuthenticated ? 401 : code == PlayFabErrorCode.AccountNotFound ? 404 : 400;
            var error = new PlayFabError
            {
                ApiEndpoint = endpoint,
                HttpCode = httpCode,
                HttpStatus = httpCode == 401 ? "Unauthorized" : httpCode == 404 ? "NotFound" : "BadRequest",
                Error = code,
                ErrorMessage = message,
                CustomData = customData
            };
            if (errorCallback != null)
            {
                PlayFabCallbackRunner.Post(() => errorCallback(error));
            }
        }

        internal static bool CheckLoggedIn(string endpoint, Action<PlayFabError> errorCallback, object customData)
        {
            if (PlayFabLocalAccount.Current != null)
            {
                return true;
            }
            Fail(endpoint, PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method", errorCallback, customData);
            return false;
        }

        /// <summary>
        /// The account a player id names; no id means the signed-in player.
        /// </summary>
        internal static bool FindPlayer(string endpoint, string playFabId, Action<PlayFabError> errorCallback, object customData, out PlayFabLocalAccount.Account account)
        {
            account = null;
            if (!CheckLoggedIn(endpoint, errorCallback, customData))
            {
                return false;
            }
            account = string.IsNullOrEmpty(playFabId) ? PlayFabLocalAccount.Current : PlayFabLocalAccount.FindByPlayFabId(playFabId);
            if (account != null)
            {
                return true;
            }
            Fail(endpoint, PlayFabErrorCode.AccountNotFound, "Account not found: " + playFabId, errorCallback, customData);
            return false;
        }
    }
}
