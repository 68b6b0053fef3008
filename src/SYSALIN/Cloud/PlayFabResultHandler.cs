using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Turns the PlayFab user-data calls into awaitable reads and fire-and-forget writes for the
/// cloud profile. Values are stored as text: strings as they are, anything else as JSON.
/// </summary>
public static partial class PlayFabResultHandler
{
    /// <summary>
    /// Completes with the stored value of the key, or the type's default when the key holds
    /// nothing or the request fails.
    /// </summary>
    public static Task<T> GetPlayerData<T>(string key)
    {
        var completion = new TaskCompletionSource<T>();
        PlayFabClientAPI.GetUserData(new GetUserDataRequest { Keys = new List<string> { key } },
            result =>
            {
                if (result.Data == null || !result.Data.TryGetValue(key, out var record) || string.IsNullOrEmpty(record.Value))
                    completion.SetResult(default);
                else if (typeof(T) == typeof(string))
                    completion.SetResult((T)(object)record.Value);
                else
                    completion.SetResult(JsonConvert.DeserializeObject<T>(record.Value));
            },
            error =>
            {
                Debug.LogWarning($"Reading {key} failed: {error.ErrorMessage}");
                completion.SetResult(default);
            });
        return completion.Task;
    }

    public static Task<T> GetPlayerState<T>(string key) => GetPlayerData<T>(key);

    public static void PushDataRequest(string key, string value)
    {
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { Data = new Dictionary<string, string> { { key, value } } },
            null,
            error => Debug.LogWarning($"Writing {key} failed: {error.ErrorMessage}"));
    }

    public static void PushPlayerState(string key, string value) => PushDataRequest(key, value);
}
