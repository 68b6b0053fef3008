using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;

namespace PALPlayFab
{
    /// <summary>
    /// The platform layer's cloud store on PlayFab: the signed-in player's user data, listed, read
    /// and cleared by key. Each call completes when PlayFab answers; a failed call faults its task.
    /// </summary>
    public class PlayFabCloud
    {
        public static PlayFabCloud Cloud { get; } = new PlayFabCloud();

        /// <summary>
        /// The keys of every entry the player's user data holds.
        /// </summary>
        public Task<List<string>> GetAllKeys()
        {
            var completion = new TaskCompletionSource<List<string>>();
            PlayFabClientAPI.GetUserData(new GetUserDataRequest(),
                result => completion.SetResult(result.Data?.Keys.ToList() ?? new List<string>()),
                error => completion.SetException(new Exception(error.ErrorMessage)));
            return completion.Task;
        }

        /// <summary>
        /// The stored value of the key: text as it is, anything else read back from JSON; the
        /// type's default when the key holds nothing.
        /// </summary>
        public Task<T> Load<T>(string key)
        {
            var completion = new TaskCompletionSource<T>();
            PlayFabClientAPI.GetUserData(new GetUserDataRequest { Keys = new List<string> { key } },
                result =>
                {
                    if (result.Data == null || !result.Data.TryGetValue(key, out var record) || record.Value == null)
                        completion.SetResult(default);
                    else if (typeof(T) == typeof(string))
                        completion.SetResult((T)(object)record.Value);
                    else
                        completion.SetResult(JsonConvert.DeserializeObject<T>(record.Value));
                },
                error => completion.SetException(new Exception(error.ErrorMessage)));
            return completion.Task;
        }

        /// <summary>
        /// Stores each value under its key (text as it is, anything else as JSON); a null value
        /// removes its key.
        /// </summary>
        public Task Save(Dictionary<string, object> data)
        {
            var completion = new TaskCompletionSource<bool>();
            var request = new UpdateUserDataRequest
            {
                Data = data.Where(entry => entry.Value != null)
                    .ToDictionary(entry => entry.Key, entry => entry.Value as string ?? JsonConvert.SerializeObject(entry.Value)),
                KeysToRemove = data.Where(entry => entry.Value == null).Select(entry => entry.Key).ToList()
            };
            PlayFabClientAPI.UpdateUserData(request,
                result => completion.SetResult(true),
                error => completion.SetException(new Exception(error.ErrorMessage)));
            return completion.Task;
        }

        /// <summary>
        /// Removes the key and its value from the player's user data.
        /// </summary>
        public Task Clear(string key)
        {
            var completion = new TaskCompletionSource<bool>();
            PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest { KeysToRemove = new List<string> { key } },
                result => completion.SetResult(true),
                error => completion.SetException(new Exception(error.ErrorMessage)));
            return completion.Task;
        }
    }
}
