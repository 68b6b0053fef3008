using System;
using System.Threading.Tasks;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Signs the player in to PlayFab with this device's ID and keeps the login result.
/// </summary>
public static class PlayFabAuthenticationService
{
    /// <summary>
    /// The last successful login; null before one.
    /// </summary>
    public static LoginResult cachedResult;

    public static Task LogInPlayFab()
    {
        var done = new TaskCompletionSource<bool>();
        PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest
            {
                CustomId = SystemInfo.deviceUniqueIdentifier,
                CreateAccount = true
            },
            result =>
            {
                cachedResult = result;
                done.TrySetResult(true);
            },
            error => done.TrySetException(new Exception(error.GenerateErrorReport())));
        return done.Task;
    }
}
