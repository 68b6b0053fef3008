namespace UI
{
    using System.Collections.Generic;
    using PlayFab;
    using PlayFab.ClientModels;
    using UnityEngine;

    public static partial class HSStatics
    {
        /// <summary>
        /// Sends a player report (the reported IDs, the reasons and the message) to the backend's
        /// reportPlayer function.
        /// </summary>
        public static void ReportPlayer(Dictionary<string, object> data)
        {
            PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest
            {
                FunctionName = "reportPlayer",
                FunctionParameter = data,
                GeneratePlayStreamEvent = true
            }, result => Debug.Log("Player report sent"),
                error => Debug.LogWarning($"Failed to send the player report: {error.GenerateErrorReport()}"));
        }
    }
}
