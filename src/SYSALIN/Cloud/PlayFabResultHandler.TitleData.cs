using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public static partial class PlayFabResultHandler
{
    /// <summary>
    /// Completes with the title's value of the key (the game's data, the same for every player),
    /// or the type's default when the key holds nothing or the request fails.
    /// </summary>
    public static Task<T> GetTitleData<T>(string key)
    {
        var completion = new TaskCompletionSource<T>();
        PlayFabClientAPI.GetTitleData(new GetTitleDataRequest { Keys = new List<string> { key } },
            result =>
            {
                if (result.Data == null || !result.Data.TryGetValue(key, out var value) || string.IsNullOrEmpty(value))
                    completion.SetResult(default);
                else if (typeof(T) == typeof(string))
                    completion.SetResult((T)(object)value);
                else
                    completion.SetResult(JsonConvert.DeserializeObject<T>(value));
            },
            error =>
            {
                Debug.LogWarning($"Reading title data {key} failed: {error.ErrorMessage}");
                completion.SetResult(default);
            });
        return completion.Task;
    }
}
