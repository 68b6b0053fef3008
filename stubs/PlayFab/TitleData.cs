// Stand-in for the PlayFab SDK (PlayFab): the title data call, answered from the title data kept on this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab.ClientModels
{
    /// <summary>
    /// Asks for the title's values of the keys (all of them when no keys are given).
    /// </summary>
    public class GetTitleDataRequest : PlayFab.SharedModels.PlayFabRequestCommon
    {
        public List<string> Keys;
        public string OverrideLabel;
    }

    /// <summary>
    /// The title's values by key.
    /// </summary>
    public class GetTitleDataResult : PlayFab.SharedModels.PlayFabResultCommon
    {
        public Dictionary<string, string> Data;
    }
}

namespace PlayFab
{
    public static partial class PlayFabLocalAccount
    {
        /// <summary>
        /// The title's data, the same for every player: set by the example or a test, read by
        /// GetTitleData.
        /// </summary>
        public static readonly Dictionary<string, string> TitleData = new Dictionary<string, string>();
    }

    public static partial class PlayFabClientAPI
    {
        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            const string endpoint = "/Client/GetTitleData";
            if (!PlayFabCall.CheckLoggedIn(endpoint, errorCallback, customData))
            {
                return;
            }
            Dictionary<string, string> data;
            lock (PlayFabLocalAccount.TitleData)
            {
                data = request?.Keys == null || request.Keys.Count == 0
                    ? new Dictionary<string, string>(PlayFabLocalAccount.TitleData)
                    : request.Keys.Where(PlayFabLocalAccount.TitleData.ContainsKey).Distinct().ToDictionary(k => k, k => PlayFabLocalAccount.TitleData[k]);
            }
            PlayFabCall.Succeed(new GetTitleDataResult { Data = data }, request, resultCallback, customData);
        }
    }
}
