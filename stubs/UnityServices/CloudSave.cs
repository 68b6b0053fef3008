// Stand-in for Unity Gaming Services Cloud Save (Unity.Services.CloudSave): the signed-in player's data, kept in memory.
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Unity.Services.Authentication;
using Unity.Services.Core;

namespace Unity.Services.CloudSave
{
    /// <summary>
    /// The Cloud Save entry.
    /// </summary>
    public static class CloudSaveService
    {
        public static ICloudSaveService Instance { get; } = new LocalCloudSaveService();
    }

    public interface ICloudSaveService
    {
        ICloudSaveDataClient Data { get; }
    }

    /// <summary>
    /// Saves and loads the signed-in player's values by key; values are kept as JSON text until
    /// Engine.Reset.
    /// </summary>
    public interface ICloudSaveDataClient
    {
        Task ForceSaveAsync(Dictionary<string, object> data);
        Task<Dictionary<string, string>> LoadAsync(HashSet<string> keys = null);
    }

    internal class LocalCloudSaveService : ICloudSaveService, ICloudSaveDataClient
    {
        private readonly Dictionary<string, Dictionary<string, string>> dataByPlayer = new Dictionary<string, Dictionary<string, string>>();

        public LocalCloudSaveService()
        {
            UnityEngine.Engine.Resetting += dataByPlayer.Clear;
        }

        public ICloudSaveDataClient Data => this;

        public async Task ForceSaveAsync(Dictionary<string, object> data)
        {
            var stored = PlayerData();
            foreach (var pair in data)
            {
                stored[pair.Key] = pair.Value as string ?? JsonConvert.SerializeObject(pair.Value);
            }
        }

        public async Task<Dictionary<string, string>> LoadAsync(HashSet<string> keys = null)
        {
            var stored = PlayerData();
            var loaded = new Dictionary<string, string>();
            foreach (var pair in stored)
            {
                if (keys == null || keys.Contains(pair.Key))
                {
                    loaded.Add(pair.Key, pair.Value);
                }
            }
            return loaded;
        }

        private Dictionary<string, string> PlayerData()
        {
            string playerId = AuthenticationService.Instance.PlayerId;
            if (playerId == null)
            {
                throw new RequestFailedException(401, "A player must be signed in to use Cloud Save.");
            }
            if (!dataByPlayer.TryGetValue(playerId, out var data))
            {
                data = new Dictionary<string, string>();
                dataByPlayer.Add(playerId, data);
            }
            return data;
        }
    }
}
